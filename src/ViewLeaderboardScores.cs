/*
 * Draws the score column of the leaderboard table, with ScoreManager.DrawColumn writing each
 * score's formatted value.
 */
using UnityEngine;

public class ViewLeaderboardScores : MenuControl
{
	public GUIStyle TitleStyle;
	public Rect TitlePosition;
	public string Title;
	public GUIStyle ScoreStyle;
	public Rect ScorePosition;
	public float ScoreTextHeight;
	
	public override void Draw ()
	{
		ScoreManager.Instance.DrawColumn (TitlePosition, Title, TitleStyle, ScorePosition, ScoreTextHeight, ScoreStyle, score => score.formattedValue);
	}
}
