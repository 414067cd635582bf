/// <summary>
/// On click, goes back by activating the "Garage" menu.
/// </summary>
public class ChooseTypeBackButton : MenuButton {
	public override void OnClick() {
		Menu.Activate("Garage");
	}
}
