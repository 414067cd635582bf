/// <summary>
/// Stores the one-on-one game type, then moves to the "Choose Time" menu.
/// </summary>
public class ChooseTypeOneOnOne : MenuButton {
	public override void OnClick() {
		GameInfo.Instance.GameType = GameType.OneOnOne;
		Menu.Activate("Choose Time");
	}
}
