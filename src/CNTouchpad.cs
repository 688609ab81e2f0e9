using UnityEngine;
using UnityEngine.EventSystems;

public class CNTouchpad : CNAbstractController
{
	/// <summary>
	/// Should the touchpad-like controller report only normalized values when user moves his finger? Setting it to false will cause the controller report the actual distance back.
	/// That is, if user moved his finger by 20 pixels, most likely, values would be about (0.105f, 0.105f) if set to true and (20, 20) if set to false. The difference is that if you normalize the values, it will be reported as a range from 0f to 1f. Use whatever works best for you in your case.
	/// </summary>
	/// <value><c>true</c> if is always normalized; otherwise, <c>false</c>. Default is <c>false</c>.</value>
	public bool IsAlwaysNormalized
	{
		get { return _isAlwaysNormalized; }
		set { _isAlwaysNormalized = value; }
	}

	/// <summary>
	/// The previous position of the finger
	/// </summary>
	/// <value>The previous position.</value>
	public Vector3 PreviousPosition { get; set; }
	

	[HideInInspector] [SerializeField] private bool _isAlwaysNormalized = true; //true by default

	/// <summary>
	/// When TweakIfNeeded returns true the frame ends. Otherwise a captured touch only records its
	/// world position, so the next drag's first delta starts where the finger is.
	/// </summary>
	protected virtual void Update()
	{
		if (TweakIfNeeded())
			return;

		Touch touch;
		if (!IsTouchCaptured(out touch))
			return;

		PreviousPosition = ParentCamera.ScreenToWorldPoint(touch.position);
	}
	
	protected override void TweakControl(Vector2 touchPosition)
	{
		// The delta is taken against the world position stored on the previous call.
		var worldPosition = ParentCamera.ScreenToWorldPoint(touchPosition);
		Vector3 movedData = worldPosition - PreviousPosition;

		// Any nonzero move then has length 1. Unity's Normalize leaves a near-zero vector at zero.
		if (IsAlwaysNormalized)
			movedData.Normalize();

		CurrentAxisValues = movedData;
		OnControllerMoved(movedData);

		// Stored last, so the next call measures only the motion since this one.
		PreviousPosition = worldPosition;
	}

	
}
