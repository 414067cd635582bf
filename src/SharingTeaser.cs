/*
 * Blinks the label, visible for about 0.7 s and blank for 0.5 s, until both the Facebook and
 * Twitter share prefs are set. LateUpdate refreshes that flag each frame, and Show makes the text
 * visible.
 */
using UnityEngine;

public class SharingTeaser : MenuLabel
{
	private float elapsedTime;
	private float nextToggleTime;
	private bool on;
	private bool shared;
	
	public override void Show ()
	{
		on = true;
	}

	public void LateUpdate ()
	{
		bool facebook = PlayerPrefs.GetInt (PlayerPrefsKeys.FacebookShare, 0) > 0;
		bool twitter = PlayerPrefs.GetInt (PlayerPrefsKeys.TwitterShare, 0) > 0;
		shared = facebook && twitter;
	}
	
	public override void Draw ()
	{
		if (shared)
			return;
		
		elapsedTime += Time.deltaTime;
		if (elapsedTime > nextToggleTime)
		{
			nextToggleTime = elapsedTime + (on ? 0.5f : 0.7f);
			on = !on;
		}
		
		if (on)
			GUI.Label (Position, Text, Style);
		else
			GUI.Label (Position, string.Empty, Style);
	}
}
