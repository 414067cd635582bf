/*
 * Draws the left and right steering buttons in Touch mode and publishes Value as -1, 0 or 1. The
 * first touch that lands in either hot area decides Value. A held left mouse button is checked
 * afterwards and can override that choice. PlayerCar eases the car's steering toward Value.
 */
using UnityEngine;

public class Steering : MonoBehaviour 
{
	public static Steering Instance;

	public float Value;
	public GUIStyle LeftStyle;
	public GUIStyle RightStyle;
	public Rect LeftPosition, LeftHotArea;
	public Rect RightPosition, RightHotArea;
	public Color Accent;

	void Awake ()
	{
		Instance = this;
		
		Input.simulateMouseWithTouches = false;
	}
	
	void OnGUI()
	{
		// Value is reset before the early returns, so it stays 0 while the game is over and in any
		// mode other than Touch.
		Value = 0;
		//prevent steering changes when game is over
		if (GameManager.Instance != null) {
			if(GameManager.Instance.GameOver)
			{
				return;
			}
		}

		if (GameInfo.Instance.ControlType != PlayerControlType.Touch) {
			return;
		}
		else
		{
			Menu.SetLeftMatrix ();
			
			foreach (Touch t in Input.touches) 
			{
				Vector3 touch = new Vector3 (t.position.x, Screen.height - t.position.y);
				Vector2 converted = GUIUtility.ScreenToGUIPoint (touch);

				// Left is tested before right for each touch, so a touch where the two hot areas
				// overlap steers left.
				if (LeftHotArea.Contains (converted)) 
				{
					Value = -1;
					
					break;
				} 
				else if (RightHotArea.Contains (converted)) 
				{
					Value = 1;
					
					break;
				}
			}
		}
		Vector3 mouse = new Vector3 (Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		Vector2 conv = GUIUtility.ScreenToGUIPoint (mouse);
		if (Input.GetMouseButton(0) && LeftHotArea.Contains (conv)) 
		{
			Value = -1;
		}
		
		// Both mouse checks run, so if the two areas overlap, right wins.
		if (Input.GetMouseButton(0) && RightHotArea.Contains (conv)) 
		{
			Value = 1;
		}

		Color temp = GUI.color;
		GUI.color = Accent;
		GUI.RepeatButton (LeftPosition, string.Empty, LeftStyle);
		GUI.RepeatButton (RightPosition, string.Empty, RightStyle);
		GUI.color = temp;
	}
}
