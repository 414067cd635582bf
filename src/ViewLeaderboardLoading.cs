/*
 * Shows the loading text while ScoreManager has a leaderboard that is still loading.
 */
using UnityEngine;

public class ViewLeaderboardLoading : MenuControl
{
	public GUIStyle Style;
	public Rect Position;
	public string Text;
	
	public override void Draw ()
	{
		if (ScoreManager.Instance.Leaderboard != null && ScoreManager.Instance.Leaderboard.loading)
			GUI.Label (Position, Text, Style);
	}
}
