/*
 * Draws the brake button and sets Pressed the same way as the accelerator, mirroring its layout:
 * left matrix in Tilt mode, right matrix in Touch and Keyboard modes. PlayerCar reads
 * Breaks.Instance.Pressed to ease the car's brakes toward 1 or 0.
 */
using UnityEngine;

public class Breaks : MonoBehaviour 
{
	public static Breaks Instance;
	public Rect TouchPosition, TouchHotArea;
	public Rect TiltPosition, TiltHotArea;
	public Color Accent;
	public GUIStyle Style;
	public bool Pressed;

	void Awake ()
	{
		Instance = this;
		
		Input.simulateMouseWithTouches = false;
	}
	
	void OnGUI()
	{
		// Pressed is cleared before the early return, so it stays false while the game is over.
		Pressed = false;
		if (GameManager.Instance != null) {
			if(GameManager.Instance.GameOver)
			{
				return;
			}
		}
		
		if (GameInfo.Instance.ControlType == PlayerControlType.Tilt) 
		{ //display tilt button
			Menu.SetLeftMatrix ();
			
			foreach (Touch t in Input.touches) {
				// The y flip turns bottom-origin touch coordinates into top-origin GUI coordinates
				// before the matrix is undone.
				Vector3 touch = new Vector3 (t.position.x, Screen.height - t.position.y);
				Vector2 converted = GUIUtility.ScreenToGUIPoint (touch);
				
				if (TiltHotArea.Contains (converted)) {
					Pressed=true;
					
					// One touch in the area is enough, so the remaining touches are skipped.
					break;	
				}
			}
			
			Color temp = GUI.color;
			GUI.color = Accent;
			GUI.RepeatButton (TiltPosition, string.Empty, Style);
			GUI.color = temp;
		} 
		else 
		{ //display touch button
			Menu.SetRightMatrix ();
			
			foreach (Touch t in Input.touches) {
				Vector3 touch = new Vector3 (t.position.x, Screen.height - t.position.y);
				Vector2 converted = GUIUtility.ScreenToGUIPoint (touch);
				
				if (TouchHotArea.Contains (converted)) {
					Pressed=true;
					
					break;	
				}
			}
			
			Color temp = GUI.color;
			GUI.color = Accent;
			GUI.RepeatButton (TouchPosition, string.Empty, Style);
			GUI.color = temp;
		}
		
		Vector3 mouse = new Vector3 (Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		Vector2 conv = GUIUtility.ScreenToGUIPoint (mouse);
		// Only the hot area that matches the control type is tested, so in Tilt mode the touch hot
		// area is ignored.
		if (Input.GetMouseButton(0) && (GameInfo.Instance.ControlType == PlayerControlType.Tilt ? TiltHotArea : TouchHotArea).Contains (conv)) 
		{
			Pressed = true;
		}
	}
}
