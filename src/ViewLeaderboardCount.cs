/*
 * Draws the rank column of the leaderboard table by passing its title, layout and a rank-to-text
 * selector to ScoreManager.DrawColumn.
 */
using UnityEngine;

public class ViewLeaderboardCount : MenuControl
{
	public GUIStyle TitleStyle;
	public Rect TitlePosition;
	public string Title;
	public GUIStyle CountStyle;
	public Rect CountPosition;
	public float CountTextHeight;
	
	public override void Draw ()
	{
		ScoreManager.Instance.DrawColumn (TitlePosition, Title, TitleStyle, CountPosition, CountTextHeight, CountStyle, score => score.rank.ToString ());
	}
}
