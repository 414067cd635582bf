/// <summary>
/// Switches the shared menu to the screen named by MenuName on click.
/// </summary>
public class MenuActivationButton : MenuButton
{
	public string MenuName;

	public override void OnClick ()
	{
		Menu.Activate(MenuName);
	}
}
