/*
 * Shows the player car's z position scaled by DistanceFactor with one decimal, e.g. 2500 * 0.001
 * gives "2.5 km".
 */
using UnityEngine;

public class GameOverDistanceLabel : MenuControl {
	public GUIStyle Style;
	public Rect Position;
	public float DistanceFactor = 0.001f;
	
	public override void Draw() {
		GUI.Label(Position, (Car.PlayerInstance.transform.position.z * DistanceFactor).ToString("#0.0") + " km", Style);
	}
}
