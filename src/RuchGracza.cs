/*
 * Moves the ship each FixedUpdate by adding a force to its Rigidbody2D. On desktop the force comes
 * from keyboard axes and the ship faces the mouse. On other devices it comes from a
 * CNAbstractController at half speed, and on-screen buttons turn the ship through the Pointer
 * methods. A force part opposing the current velocity is multiplied by 10 to brake faster.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI; 

public class RuchGracza : MonoBehaviour {

	public float szybkosc = 10f;

	public bool klawiatura;
	public Transform tSterowanieEkranem;

	public CNAbstractController MovementJoystick;
	// Use this for initialization
	void Start () {
		// FixedUpdate uses rb2d, so the object needs a Rigidbody2D.
		rb2d = GetComponent<Rigidbody2D>();

		if( SystemInfo.deviceType == DeviceType.Desktop ){ klawiatura = true; }
		else{ klawiatura = false; }

		if( klawiatura ) tSterowanieEkranem.gameObject.SetActive( false );
		else tSterowanieEkranem.gameObject.SetActive( true );
	}

	bool wLewo, wPrawo;
	Rigidbody2D rb2d;
	void FixedUpdate () {

		Vector2 wektorDoRb2d = Vector2.zero;

		//sterowanie klawiatura
		if( klawiatura ){

			///przemieszczanie sie
			wektorDoRb2d.x = Input.GetAxis("Horizontal") * szybkosc * Time.deltaTime;
			// Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
			wektorDoRb2d.y = Input.GetAxis("Vertical") * szybkosc * Time.deltaTime;

			//obsluga myszy    
			float relativeZPosition = Camera.main.transform.position.z - transform.position.z;
			Vector3 worldMousePosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, relativeZPosition));
			// Subtracting 90 turns the sprite's up axis toward the cursor. A cursor straight right
			// gives 0, so the z angle becomes -90.
			float angleInRadians = Mathf.Atan2( worldMousePosition.y - transform.position.y, worldMousePosition.x - transform.position.x );
			float angleInDegrees = Mathf.Rad2Deg * angleInRadians;
			transform.rotation = Quaternion.Euler( new Vector3(0,0,angleInDegrees - 90));
		}
		///sterowanie myszka i ekranem dotykowym
		else{
			wektorDoRb2d.x = MovementJoystick.GetAxis("Horizontal") * szybkosc/2 * Time.deltaTime;
			wektorDoRb2d.y = MovementJoystick.GetAxis("Vertical") * szybkosc/2 * Time.deltaTime;

			//sterowanie przyciskami w lewo prawo
			if( wLewo == true ){
				// Angular velocity is cleared so physics spin does not add to the turn of 180
				// degrees per second. Left wins if both buttons are held.
				rb2d.angularVelocity = 0;
				rb2d.MoveRotation( rb2d.rotation + 180 * Time.deltaTime);
			}
			else if( wPrawo == true ){
				rb2d.angularVelocity = 0;
				rb2d.MoveRotation( rb2d.rotation - 180 * Time.deltaTime);
			}
		}

		Vector2 obecnaSzybkoscRb2d = rb2d.velocity;

		//hamowanie przy ruchu w przeciwna strone


		if( obecnaSzybkoscRb2d.x > 0f & wektorDoRb2d.x < 0 ){
			wektorDoRb2d.x *= 10;
		}
		else if( obecnaSzybkoscRb2d.x < 0f & wektorDoRb2d.x > 0 ){
			wektorDoRb2d.x *= 10;
		}



		if( obecnaSzybkoscRb2d.y > 0f & wektorDoRb2d.y < 0 ){
			wektorDoRb2d.y *= 10;
		}
		else if( obecnaSzybkoscRb2d.y < 0f & wektorDoRb2d.y > 0 ){
			wektorDoRb2d.y *= 10;
		}



		rb2d.AddForce( wektorDoRb2d);


	}

	/// <summary>
	/// These set or clear the turn flags that FixedUpdate reads.
	/// </summary>
	public void PointerDownLewo(){
		wLewo = true;
	}
	public void PointerUpLewo(){
		wLewo = false;
	}

	public void PointerDownPrawo(){
		wPrawo = true;
	}
	public void PointerUpPrawo(){
		wPrawo = false;
	}
}
