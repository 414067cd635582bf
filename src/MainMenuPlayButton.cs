/*
 * On click, plays a door sound, shows the current car and opens Garage.
 */
using UnityEngine;

public class MainMenuPlayButton : MenuButton
{
	public override void OnClick ()
	{
		SoundManager.Instance.PlayDoorOpen ();
		MenuCamera.Instance.SwitchToGarage (Garage.Instance.CurrentCarIndex);
		Menu.Activate ("Garage");
	}
}
