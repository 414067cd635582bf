/*
 * While GameManager reports high speed, draws a tinted panel showing how long the current stretch
 * has lasted. The timer adds Time.deltaTime on each Draw call. It drops back to zero as soon as
 * high speed ends, so every stretch starts again from 0.0 s.
 */
using UnityEngine;

public class IngameHighspeedLabel : MenuControl {
	public Color Accent;
	public GUIStyle PanelStyle;
	public Rect PanelPosition;
	public GUIStyle LabelStyle;
	public Rect LabelPosition;
	public string LabelText;
	public GUIStyle ValueStyle;
	public Rect ValuePosition;
	
	private float duration;
	
	public override void Draw() {
		if (!GameManager.Instance.IsHighspeed()) {
			duration = 0;
			return;
		}
		
		Color guiColor = GUI.color;
		GUI.color = Accent;
		
		duration += Time.deltaTime;
		
		GUI.Box(PanelPosition, string.Empty, PanelStyle);
		GUI.Label(LabelPosition, LabelText, LabelStyle);
		GUI.Label(ValuePosition, duration.ToString("#0.0") + " s", ValueStyle);
		
		GUI.color = guiColor;
	}
}
