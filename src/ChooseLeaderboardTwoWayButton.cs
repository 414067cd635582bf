/*
 * On click, loads the two-way scores, then shows the "View Leaderboard" menu.
 */
using UnityEngine.SocialPlatforms;

public class ChooseLeaderboardTwoWayButton : MenuButton {
	public override void OnClick() {
		ScoreManager.Instance.LoadTwoWay();
		Menu.Activate("View Leaderboard");
	}
}
