/// <summary>
/// On click, loads the one-way scores, then shows the "View Leaderboard" menu.
/// </summary>
public class ChooseLeaderboardOneWayButton : MenuButton {
	public override void OnClick() {
		ScoreManager.Instance.LoadOneWay();
		Menu.Activate("View Leaderboard");
	}
}
