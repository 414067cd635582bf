/// <summary>
/// Submits the static Score to the leaderboard that matches the current game type, signing in to
/// Play Game Services first if needed. The button is drawn only while a ScoreManager exists and
/// Score is positive. If the player is not signed in, a click subscribes to the authentication
/// success event and starts sign-in, and the submission happens once that event fires. The handler
/// unsubscribes itself on first use and again on destroy. submitScore resets Score to 0 whether or
/// not anything was sent, so a later click does nothing until Score is set again.
/// </summary>
public class GameOverLeaderboardsButton : MenuButton {
	public static int Score = 0;

	public override void Draw() {
		if (ScoreManager.Instance && Score > 0) {
			OnDraw();
		}
	}

	public override void OnClick() {
		if(Score <= 0)
			return;

		if(!PlayGameServices.isSignedIn()) {
			// Removing before adding keeps repeated clicks during sign-in from stacking several
			// handlers, which would submit more than once.
			GPGManager.authenticationSucceededEvent -= onAuthentificationSucceeded;
			GPGManager.authenticationSucceededEvent += onAuthentificationSucceeded;
			PlayGameServices.authenticate();
		}
		else
			submitScore();
	}

	private void onAuthentificationSucceeded( string obj ) {
		GPGManager.authenticationSucceededEvent -= onAuthentificationSucceeded;
		submitScore();
	}

	void OnDestroy() {
		GPGManager.authenticationSucceededEvent -= onAuthentificationSucceeded;
	}

	public void submitScore() {
		if (ScoreManager.Instance && Score > 0) {
			if (GameInfo.Instance.GameType == GameType.OneWay) {
				ScoreManager.Instance.SubmitToOneWay(Score);
			} else if (GameInfo.Instance.GameType == GameType.TwoWay) {
				ScoreManager.Instance.SubmitToTwoWay(Score);
			} else if (GameInfo.Instance.GameType == GameType.OneOnOne) {
				ScoreManager.Instance.SubmitToOneOnOne(Score);
			}
		}
		
		Score = 0;
	}
}
