/// <summary>
/// Leaves the game through GameManager and sets the interstitial ad flag.
/// </summary>
public class PauseMenuButton : MenuButton
{
	public override void OnClick ()
	{
		GameManager.Instance.Quit();
        AdManager.showInterstitial = true;
	}
}
