/*
 * Draws two toggles that act as radio buttons for tilt or touch steering and write GameInfo's
 * ControlType.
 */
using UnityEngine;

public class OptionsControlsToggle : MenuControl
{
	public GUIStyle TiltStyle;
	public Rect TiltPosition;
	public GUIStyle TouchStyle;
	public Rect TouchPosition;
	
	public override void Draw ()
	{
		bool tilt = GameInfo.Instance.ControlType == PlayerControlType.Tilt;
		bool touch = GameInfo.Instance.ControlType == PlayerControlType.Touch;
		bool newTilt = GUI.Toggle (TiltPosition, tilt, string.Empty, TiltStyle);
		// Only a change from off to on is applied, so clicking the selected toggle can't leave
		// neither chosen.
		if (!tilt && newTilt)
			GameInfo.Instance.ControlType = PlayerControlType.Tilt;
		bool newTouch = GUI.Toggle (TouchPosition, touch, string.Empty, TouchStyle);
		if (!touch && newTouch)
			GameInfo.Instance.ControlType = PlayerControlType.Touch;
	}
}
