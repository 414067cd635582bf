/*
 * Returns to the "Choose Leaderboard" screen when clicked.
 */
using UnityEngine;

public class ViewLeaderboardBack : MenuButton
{
	public override void OnClick ()
	{
		Menu.Activate ("Choose Leaderboard");
	}
}
