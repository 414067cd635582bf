public class ChooseLeaderboardOneOnOneButton : MenuButton {
	public override void OnClick() {
	}
}
