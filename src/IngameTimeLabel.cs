/*
 * Draws the remaining game time with one decimal place and a suffix. At ten seconds or less it
 * switches to the low style and blinks, playing a coin sound each time the text reappears.
 */
using UnityEngine;

public class IngameTimeLabel : MenuControl
{
	public GUIStyle Style;
	public GUIStyle StyleLow;
	public Rect Position;
	public string Suffix;

	private float elapsedTime;
	private float nextToggleTime;
	private bool on;

	public override void Show ()
	{
		on = true;
	}

	public override void Draw ()
	{
		float time = GameManager.Instance.RemainingTime;
		if (time <= 10)
		{
			elapsedTime += Time.deltaTime;
			if (elapsedTime > nextToggleTime)
			{
				// Both branches give 0.5, so the shown and blank phases last equally long.
				nextToggleTime = elapsedTime + (on ? 0.5f : 0.5f);
				if (!on)
					SoundManager.Instance.PlayCoin ();
				on = !on;
			}

			if (on)
				GUI.Label (Position, time.ToString ("#0.0") + Suffix, StyleLow);
			else
				GUI.Label (Position, string.Empty, StyleLow);
		} else
			GUI.Label (Position, time.ToString ("#0.0") + Suffix, Style);
	}
}
