/// <summary>
/// Returns to the Garage screen on click, ignoring clicks while loading.
/// </summary>
public class StoreBackButton : MenuButton
{
	public override void OnClick ()
	{
		if (Menu.Loading)
			return;
        Menu.Activate("Garage");
	}
}
