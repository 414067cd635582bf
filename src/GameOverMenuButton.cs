/// <summary>
/// On click, hands control to GameManager.Quit.
/// </summary>
public class GameOverMenuButton : MenuButton {
	public override void OnClick() {
		GameManager.Instance.Quit();
	}
}
