/// <summary>
/// On click, returns to the menu registered as "Main".
/// </summary>
public class ChooseLeaderboardBackButton : MenuButton {
	public override void OnClick() {
		Menu.Activate("Main");
	}
}
