/*
 * Shows the Play Games leaderboards on click, signing the player in first when needed. The
 * authentication handler is one-shot: it unsubscribes itself and then opens the leaderboards.
 */
using UnityEngine;

public class MainMenuLeaderboardsButton : MenuButton
{
	public override void OnClick ()
	{
		if (!PlayGameServices.isSignedIn())
		{
			GPGManager.authenticationSucceededEvent -= onAuthentificationSucceeded;
			GPGManager.authenticationSucceededEvent += onAuthentificationSucceeded;
			PlayGameServices.authenticate();
		}
		else
			PlayGameServices.showLeaderboards();
	}

	void onAuthentificationSucceeded(string obj)
	{
		GPGManager.authenticationSucceededEvent -= onAuthentificationSucceeded;
		PlayGameServices.showLeaderboards();
	}

	void OnDestroy()
	{
		GPGManager.authenticationSucceededEvent -= onAuthentificationSucceeded;
	}
}
