/// <summary>
/// Stores the one-way game type, then moves to the "Choose Time" menu.
/// </summary>
public class ChooseTypeOneWay : MenuButton {
	public override void OnClick() {
		GameInfo.Instance.GameType = GameType.OneWay;
		Menu.Activate("Choose Time");
	}
}
