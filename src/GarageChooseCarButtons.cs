/*
 * Draws left and right buttons that cycle through the garage's cars and move the menu camera to
 * the selected one. A press is ignored while the menu is loading. The camera is given the new
 * index only after Garage has switched, so it targets the newly selected car. Each button is
 * checked on its own, independently of the other.
 */
using UnityEngine;

public class GarageChooseCarButtons : MenuControl {
	public GUIStyle LeftButtonStyle;
	public Rect LeftButtonPosition;
	public string LeftButtonText;
	public GUIStyle RightButtonStyle;
	public Rect RightButtonPosition;
	public string RightButtonText;
	
	public override void Draw() {
		// GUI.Button is evaluated first, so the button is still drawn while loading; only its
		// action is skipped.
		if (GUI.Button(LeftButtonPosition, LeftButtonText, LeftButtonStyle) && !Menu.Loading) {
			SoundManager.Instance.PlayWoosh();
			Garage.Instance.SwitchLeft();
			MenuCamera.Instance.SwitchToGarage(Garage.Instance.CurrentCarIndex);
		}
		
		if (GUI.Button(RightButtonPosition, RightButtonText, RightButtonStyle) && !Menu.Loading) {
			SoundManager.Instance.PlayWoosh();
			Garage.Instance.SwitchRight();
			MenuCamera.Instance.SwitchToGarage(Garage.Instance.CurrentCarIndex);
		}
	}
}
