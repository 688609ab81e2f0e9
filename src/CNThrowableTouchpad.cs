using UnityEngine;
using UnityEngine.EventSystems;

public class CNThrowableTouchpad : CNTouchpad
{
	/// <summary>
	/// How quickly the button should fall back to the zero position from the axis when user releaseas his finger.
	/// Defines how quickly it should come to a stop after user lifted his finger off the screen. Higher it is - faster the joystick will go back to its default position. Use values between 0.5f and 2f for the best effect.
	/// 
	/// <b>Note:</b> The by-axis speed of the joystick will later be multiplied by this value in OnFingerLifted() method to make the joystick move while not being touched.
	/// </summary>
	/// <value>Axis decay speed. Float between 0.5f and 2f for the best effect.</value>
	public float SpeedDecay
	{
		get { return _speedDecay; }
		set { _speedDecay = value; }
	}

	[HideInInspector] [SerializeField] private float _speedDecay = 0.9f; //0.9f by default


	/// <summary>
	/// Clears the tweak flag, so the base Update no longer steers from the finger and the decay
	/// below moves the pad instead.
	/// </summary>
	protected override void ResetControlState()
	{
		IsCurrentlyTweaking = false;
		OnFingerLifted();
	}

	protected override void Update()
	{
		base.Update();

		// While a finger steers the pad, TweakControl alone sets the values.
		if (IsCurrentlyTweaking)
			return;

		// Below a squared length of 0.001 (a length of about 0.03) the values snap to zero,
		// because repeated multiplication never reaches zero exactly.
		if (CurrentAxisValues.sqrMagnitude <= 0.001f)
		{
			CurrentAxisValues = Vector2.zero;
			return;	
		}

		// With the default 0.9, a length of 1 falls under the cutoff after 33 frames. A SpeedDecay
		// of 1 or more never decays.
		CurrentAxisValues *= SpeedDecay;
		OnControllerMoved(CurrentAxisValues); //update the state even though user is not touching anything
	}
}
