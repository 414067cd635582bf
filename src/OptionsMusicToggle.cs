/*
 * Draws a toggle bound to the music manager's On flag and plays a click sound whenever the user
 * changes it.
 */
using UnityEngine;

public class OptionsMusicToggle : MenuControl
{
	public GUIStyle Style;
	public Rect Position;
	public string Text;
	
	public override void Draw ()
	{
		bool newValue = GUI.Toggle (Position, MusicManager.Instance.On, Text, Style);
		if (MusicManager.Instance.On != newValue)
			SoundManager.Instance.PlayClick ();
		MusicManager.Instance.On = newValue;
	}
}
