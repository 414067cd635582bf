public class ChooseLeaderboardOneWayButton : MenuButton {
	public override void OnClick() {
	}
}
