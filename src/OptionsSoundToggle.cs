/*
 * Draws a toggle bound to the sound manager's On flag and plays a click whenever the value
 * changes.
 */
using UnityEngine;

public class OptionsSoundToggle : MenuControl
{
	public GUIStyle Style;
	public Rect Position;
	public string Text;
	
	public override void Draw ()
	{
		bool newValue = GUI.Toggle (Position, SoundManager.Instance.On, Text, Style);
		if (SoundManager.Instance.On != newValue)
			SoundManager.Instance.PlayClick ();
		SoundManager.Instance.On = newValue;
	}
}
