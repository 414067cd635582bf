/*
 * Draws a play button for unlocked cars only. Unless the menu is loading, a click plays the click
 * and engine sounds, records the current car's name and index in GameInfo, and opens the "Choose
 * Type" menu.
 */
using UnityEngine;

public class GaragePlayButton : MenuControl {
	public GUIStyle Style;
	public Rect Position;
	public string Text;
	
	public override void Draw() {
		if (Garage.Instance.CurrentCar.Locked) {
			return;
		}
		
		if (GUI.Button(Position, Text, Style) && !Menu.Loading) {
			SoundManager.Instance.PlayClick();
			SoundManager.Instance.PlayStartEngine();
			
			GameInfo.Instance.SelectedCar = Garage.Instance.CurrentCar.Name;
			GameInfo.Instance.SelectedCarIndex = Garage.Instance.CurrentCarIndex;
			
			Menu.Activate("Choose Type");
		}
	}
}
