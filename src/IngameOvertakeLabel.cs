/*
 * Shows a tinted panel with the overtake count for ShowDuration seconds whenever GameManager's
 * count differs from the one seen on the previous Draw. Each change moves the hide time to now
 * plus ShowDuration, so quick successive overtakes keep the panel visible.
 */
using UnityEngine;

public class IngameOvertakeLabel : MenuControl {
	public Color Accent;
	public GUIStyle PanelStyle;
	public Rect PanelPosition;
	public GUIStyle LabelStyle;
	public Rect LabelPosition;
	public string LabelText;
	public GUIStyle ValueStyle;
	public Rect ValuePosition;
	
	public float ShowDuration;
	
	private float visibleTime;
	private int lastFrameOvertakes;
	private int overtakes;
	
	public override void Draw() {
		// overtakes starts at 0, so a nonzero count on the first Draw also shows the panel.
		lastFrameOvertakes = overtakes;
		overtakes = GameManager.Instance.Overtakes;
		
		if (lastFrameOvertakes != overtakes) {
			visibleTime = Time.time + ShowDuration;
		}
		
		if (Time.time < visibleTime) {
			Color guiColor = GUI.color;
			GUI.color = Accent;
			
			GUI.Box(PanelPosition, string.Empty, PanelStyle);
			GUI.Label(LabelPosition, LabelText, LabelStyle);
			GUI.Label(ValuePosition, overtakes.ToString(), ValueStyle);
			
			GUI.color = guiColor;
		}
	}
}
