/// <summary>
/// Restarts the current game through GameManager when clicked.
/// </summary>
public class PauseRestartButton : MenuButton
{
	public override void OnClick ()
	{
		GameManager.Instance.Restart ();
	}
}
