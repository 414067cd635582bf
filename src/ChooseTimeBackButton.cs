/// <summary>
/// On click, goes back by activating the "Choose Type" menu.
/// </summary>
public class ChooseTimeBackButton : MenuButton {
	public override void OnClick() {
		Menu.Activate("Choose Type");
	}
}
