/// <summary>
/// On click, loads the one-on-one scores, then shows the "View Leaderboard" menu.
/// </summary>
public class ChooseLeaderboardOneOnOneButton : MenuButton {
	public override void OnClick() {
		ScoreManager.Instance.LoadOneOnOne();
		Menu.Activate("View Leaderboard");
	}
}
