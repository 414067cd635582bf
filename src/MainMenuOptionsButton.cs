/// <summary>
/// Switches the shared menu to the "Options" screen when clicked.
/// </summary>
public class MainMenuOptionsButton : MenuButton
{
	public override void OnClick ()
	{
		Menu.Activate ("Options");
	}
}
