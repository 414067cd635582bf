/*
 * Each frame, writes throttle, brakes and steering to the Car from the input source chosen in
 * Start, and forces full braking with no steering or throttle once the game is over. Each value
 * moves toward its target through Mathf.Lerp with a factor of reaction time times deltaTime: at 60
 * fps, keyboard throttle goes from 0 to about 0.16, then about 0.29. Touch and Tilt modes read
 * Pressed from the Accelerator and Breaks singletons. Touch steering follows Steering.Value, while
 * Tilt steering comes from the device accelerometer.
 */
using UnityEngine;

public class PlayerCar : MonoBehaviour 
{
	[HideInInspector]
	public PlayerControlType ControlsType;
	private Car car;

	private const float KeyboardReactionTime = 10;
	private const float TouchReactionTime = 30;
	private const float TiltReactionTime = 20;
	private const float TiltDeadzone = 0.04f;
	private const float TiltMaximum = 0.14f;

	void Start () 
	{
		// The editor and the web player always use the keyboard, whatever control type GameInfo
		// holds.
		if (Application.isWebPlayer || Application.isEditor) {
			ControlsType = PlayerControlType.Keyboard;
		} else {
			ControlsType = GameInfo.Instance.ControlType;
		}

		car = GetComponent<Car> ();
	}
	
	void Update () 
	{
		if (GameManager.Instance.GameOver) {
			car.Accelerator = 0;
			car.Steering = 0;
			car.Brakes = 1;

			return;
		}
		if (ControlsType == PlayerControlType.Keyboard) {
			KeyboardControls ();
		} else if (ControlsType == PlayerControlType.Touch) {
			TouchControls ();
		} else if (ControlsType == PlayerControlType.Tilt) {
			TiltControls ();
		}
	}

	void KeyboardControls ()
	{
		if (Input.GetKey (KeyCode.W) || Input.GetKey (KeyCode.UpArrow)) 
		{
			car.Accelerator = Mathf.Lerp (car.Accelerator, 1, KeyboardReactionTime *Time.deltaTime);
		} 
		else 
		{
			car.Accelerator = Mathf.Lerp (car.Accelerator, 0, KeyboardReactionTime *Time.deltaTime);
		}
		
		if (Input.GetKey (KeyCode.S) || Input.GetKey (KeyCode.DownArrow)) 
		{
			car.Brakes = Mathf.Lerp (car.Brakes, 1, KeyboardReactionTime *Time.deltaTime);
		}
		else
		{
			car.Brakes = Mathf.Lerp (car.Brakes, 0, KeyboardReactionTime *Time.deltaTime);
		}
		
		if (Input.GetKey (KeyCode.A) || Input.GetKey (KeyCode.LeftArrow))
		{
			car.Steering = Mathf.Lerp (car.Steering, -1, KeyboardReactionTime *Time.deltaTime);
		}
		
		if (Input.GetKey (KeyCode.D) || Input.GetKey (KeyCode.RightArrow)) 
		{
			car.Steering= Mathf.Lerp (car.Steering, 1, KeyboardReactionTime*Time.deltaTime);
		}

		// Steering eases back to 0 only when neither side is held. When both sides are held, both
		// earlier Lerps run, left first and then right.
		if( !(Input.GetKey (KeyCode.A) || Input.GetKey (KeyCode.LeftArrow)) && !(Input.GetKey (KeyCode.D) || Input.GetKey (KeyCode.RightArrow)) )
		{
			car.Steering = Mathf.Lerp (car.Steering, 0, KeyboardReactionTime * Time.deltaTime);
		}
	}

	void TouchControls ()
	{
		if (Accelerator.Instance.Pressed) 
		{
			car.Accelerator = Mathf.Lerp (car.Accelerator, 1, TouchReactionTime * Time.deltaTime);
		} 
		else 
		{
			car.Accelerator = Mathf.Lerp (car.Accelerator, 0, TouchReactionTime * Time.deltaTime);
		}
		
		if (Breaks.Instance.Pressed) 
		{
			car.Brakes = Mathf.Lerp (car.Brakes, 1, TouchReactionTime * Time.deltaTime);
		}
		else
		{
			car.Brakes = Mathf.Lerp (car.Brakes, 0, TouchReactionTime * Time.deltaTime);
		}
		
		// Steering.Value is only -1, 0 or 1, so this smooths a digital left or right input. Its
		// rate is TiltReactionTime.
		car.Steering = Mathf.Lerp (car.Steering, Steering.Instance.Value, TiltReactionTime*Time.deltaTime);
	}

	void TiltControls ()
	{
		if (Accelerator.Instance.Pressed) 
		{
			car.Accelerator = Mathf.Lerp (car.Accelerator, 1, TouchReactionTime * Time.deltaTime);
		} 
		else 
		{
			car.Accelerator = Mathf.Lerp (car.Accelerator, 0, TouchReactionTime * Time.deltaTime);
		}
		
		if (Breaks.Instance.Pressed) 
		{
			car.Brakes = Mathf.Lerp (car.Brakes, 1, TouchReactionTime * Time.deltaTime);
		}
		else
		{
			car.Brakes = Mathf.Lerp (car.Brakes, 0, TouchReactionTime * Time.deltaTime);
		}

		// Tilt below 0.04 counts as zero. Otherwise it is scaled so that 0.14 maps to 1.
		float tilt = Mathf.Abs (Input.acceleration.x) > TiltDeadzone ? Input.acceleration.x / TiltMaximum : 0;
		
		// Squaring while keeping the sign makes small tilts gentle: an acceleration.x of 0.07
		// scales to 0.5 and steers toward 0.25.
		car.Steering = Mathf.Lerp (car.Steering, (tilt*tilt)*Mathf.Sign (tilt), TiltReactionTime*Time.deltaTime);
	}
}
