/// <summary>
/// Resumes the paused game through GameManager when clicked.
/// </summary>
public class PauseReturnButton : MenuButton
{
	public override void OnClick ()
	{
		GameManager.Instance.Unpause ();
	}
}
