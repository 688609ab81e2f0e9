/*
 * Draws a dial texture near the lower-right screen corner that the player turns by dragging with
 * the mouse. The dial's angle becomes the player's z rotation. When no drag is active, the angle
 * follows the player's current rotation, so other forces turning the player also move the dial.
 */
using UnityEngine;

[ExecuteInEditMode] // wyglad interfejsu w edytorze (szaty graficznej suwakow)
public class RotatableGuiItem : MonoBehaviour {

	public Transform tGracz;
	public Vector2 size = new Vector2(128.0f, 128.0f);
    public Texture2D texture;
	public Vector2 offset = new Vector2(-125.0f, -125.0f);

	private float angle;
	private Rect rect;
	private Vector2 pivot;

	private bool rotating;
	private float initialMouseAngle;


	void Start() {
		UpdateSettings();
	}

	void UpdateSettings() {
		rect = new Rect(Screen.width - size.x + offset.x, 
            Screen.height - size.y + offset.y, 
            size.x,
			size.y);
		pivot = new Vector2(rect.xMin + rect.width * 0.5f, 
                        rect.yMin + rect.height * 0.5f);
	}
	
	void OnGUI() {
		if (Application.isEditor) {
			UpdateSettings();
		}

		Vector2 mousePosition = Input.mousePosition;
		// Input's y axis points up and the GUI's y axis points down, so y is flipped before the
		// rect test.
		mousePosition.y = Screen.height - mousePosition.y; // inwersja
		
		if (Input.GetMouseButtonDown(0) & (rect.Contains(mousePosition))) {
			Vector2 direction = mousePosition - pivot;
			// The current angle is subtracted to store the grab offset, so the dial does not jump
			// to the cursor when a drag starts.
			initialMouseAngle = Mathf.Atan2(direction.y, direction.x) - angle * Mathf.Deg2Rad;
			rotating = true;
		}

		else if (Input.GetMouseButton(0) & rotating) {
			Vector2 direction = mousePosition - pivot;
			angle = (Mathf.Atan2(direction.y, direction.x) - initialMouseAngle) * Mathf.Rad2Deg;
			tGracz.GetComponent<Rigidbody2D>().angularVelocity = 0;
			// Zeroing the angular velocity first stops physics from fighting the drag. The angle
			// is negated because GUI rotation runs the opposite way to world z.
			tGracz.rotation = Quaternion.Euler(new Vector3(0, 0, -angle));
		}

		else if (Input.GetMouseButtonUp(0)) {
			angle = -tGracz.eulerAngles.z;
			rotating = false;
		}

		else {
			angle = -tGracz.eulerAngles.z;
		}

		Matrix4x4 oldMatrix = GUI.matrix;
		GUIUtility.RotateAroundPivot(angle, pivot);
		GUI.DrawTexture(rect, texture);
		GUI.matrix = oldMatrix;
	}
}
