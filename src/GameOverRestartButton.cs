/// <summary>
/// On click, hands control to GameManager.Restart.
/// </summary>
public class GameOverRestartButton : MenuButton {
	public override void OnClick() {
		GameManager.Instance.Restart();
	}
}
