/*
 * Shows the player car's z position times DistanceFactor with one decimal, followed by Suffix,
 * e.g. 1234 * 0.001 gives "1.2".
 */
using UnityEngine;

public class IngameDistanceLabel : MenuControl {
	public GUIStyle Style;
	public Rect Position;
	public float DistanceFactor;
	public string Suffix;
	
	public override void Draw() {
		GUI.Label(Position, (Car.PlayerInstance.transform.position.z * DistanceFactor).ToString("#0.0") + Suffix, Style);
	}
}
