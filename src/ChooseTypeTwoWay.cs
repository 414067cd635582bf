/// <summary>
/// Stores the two-way game type, then moves to the "Choose Time" menu.
/// </summary>
public class ChooseTypeTwoWay : MenuButton {
	public override void OnClick() {
		GameInfo.Instance.GameType = GameType.TwoWay;
		Menu.Activate("Choose Time");
	}
}
