/*
 * Draws the player column of the leaderboard table, handing ScoreManager.DrawColumn its layout and
 * a selector that returns each score's userID.
 */
using UnityEngine;

public class ViewLeaderboardPlayers : MenuControl
{
	public GUIStyle TitleStyle;
	public Rect TitlePosition;
	public string Title;
	public GUIStyle PlayerStyle;
	public Rect PlayerPosition;
	public float PlayerTextHeight;
	
	public override void Draw ()
	{
		ScoreManager.Instance.DrawColumn (TitlePosition, Title, TitleStyle, PlayerPosition, PlayerTextHeight, PlayerStyle, score => score.userID);
	}
}
