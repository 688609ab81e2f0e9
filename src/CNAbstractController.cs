using UnityEngine;

/// <summary>
/// Base class of the on-screen controls: it captures one finger, lets the control tweak its axis values
/// while that finger is down, and resets them when it lifts.
/// </summary>
public abstract class CNAbstractController : MonoBehaviour
{
	/// <summary>
	/// The camera that the control's screen positions are turned into world positions with.
	/// </summary>
	/// <value>The parent camera, set in the scene.</value>
	public Camera ParentCamera
	{
		get { return _parentCamera; }
		set { _parentCamera = value; }
	}

	/// <summary>
	/// The current values of the two axes, x for "Horizontal" and y for "Vertical".
	/// </summary>
	public Vector2 CurrentAxisValues { get; protected set; }

	/// <summary>
	/// Is a captured finger steering the control?
	/// </summary>
	public bool IsCurrentlyTweaking { get; protected set; }

	[SerializeField] private Camera _parentCamera;
	private int _capturedFingerId;

	/// <summary>
	/// The value of one axis, as Input.GetAxis gives it for the keyboard.
	/// </summary>
	/// <param name="axisName">"Horizontal" or "Vertical".</param>
	public float GetAxis(string axisName)
	{
		return axisName == "Horizontal" ? CurrentAxisValues.x : CurrentAxisValues.y;
	}

	/// <summary>
	/// Captures a finger that has just come down, and starts tweaking.
	/// </summary>
	/// <returns><c>true</c>, with the touch, if a finger was captured.</returns>
	protected bool IsTouchCaptured(out Touch capturedTouch)
	{
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				_capturedFingerId = touch.fingerId;
				IsCurrentlyTweaking = true;
				capturedTouch = touch;
				return true;
			}
		}
		capturedTouch = new Touch();
		return false;
	}

	/// <summary>
	/// Tweaks the control with the captured finger while it is down; once it has lifted, resets the control.
	/// </summary>
	/// <returns><c>true</c> if the control was tweaked.</returns>
	protected bool TweakIfNeeded()
	{
		if (!IsCurrentlyTweaking)
			return false;

		foreach (Touch touch in Input.touches)
		{
			if (touch.fingerId == _capturedFingerId && touch.phase != TouchPhase.Ended)
			{
				TweakControl(touch.position);
				return true;
			}
		}
		ResetControlState();
		return false;
	}

	/// <summary>
	/// Moves the control to the finger's screen position.
	/// </summary>
	protected abstract void TweakControl(Vector2 touchPosition);

	/// <summary>
	/// Clears the tweak flag and the axis values.
	/// </summary>
	protected virtual void ResetControlState()
	{
		IsCurrentlyTweaking = false;
		CurrentAxisValues = Vector2.zero;
		OnFingerLifted();
	}

	// Where a control would tell listeners that it moved or that its finger lifted; nothing in the
	// game listens, as RuchGracza reads GetAxis each frame.
	protected void OnControllerMoved(Vector2 input) { }

	protected void OnFingerLifted() { }
}
