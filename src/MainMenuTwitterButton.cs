/*
 * A main-menu button that posts AndroidTweetText through the Twitter plugin and rewards the first
 * share. The plugin is initialised with the consumer credentials in Start, and the button stops
 * drawing once the TwitterShare pref is set. A logged-in click posts at once. Otherwise the login
 * dialog opens and OnLogin posts after a successful login. Both paths grant FundsOnShare only
 * while the pref is unset, and then set it.
 */
using UnityEngine;

public class MainMenuTwitterButton : MenuButton
{
	[Header ("Twitter (Android)")]
	public string ConsumerKey;
	public string ConsumerSecret;
	public string AndroidTweetText;
	
	[Header ("Twitter (Web)")]
	public string WebTweetText;
	
	public void Start ()
	{
		TwitterAndroid.init (ConsumerKey, ConsumerSecret, "twitterplugin");
	}
	
	public override void OnDraw ()
	{
		bool shared = PlayerPrefs.GetInt (PlayerPrefsKeys.TwitterShare, 0) > 0;
		if (shared)
			return;
		base.OnDraw ();
	}

	public override void OnClick ()
	{
		if (TwitterAndroid.isLoggedIn ())
	    {
			TwitterAndroid.postStatusUpdate (this.AndroidTweetText);
			bool shared = PlayerPrefs.GetInt (PlayerPrefsKeys.TwitterShare, 0) > 0;
			if (!shared && StoreManager.Instance.FundsOnShare > 0)
			{
				SoundManager.Instance.PlayCoin();
				StoreManager.Instance.AddFunds(StoreManager.Instance.FundsOnShare);
			}

			PlayerPrefs.SetInt (PlayerPrefsKeys.TwitterShare, 1);
		}
		else
		{
			TwitterAndroid.showLoginDialog (false);
			// Unsubscribing first keeps repeated login attempts from stacking handlers.
			TwitterManager.loginSucceededEvent -= OnLogin;
			TwitterManager.loginSucceededEvent += OnLogin;
		}
	}

	private void OnLogin (string name)
	{
		bool shared = PlayerPrefs.GetInt (PlayerPrefsKeys.TwitterShare, 0) > 0;
		if (!shared && StoreManager.Instance.FundsOnShare > 0)
		{
			SoundManager.Instance.PlayCoin();
			StoreManager.Instance.AddFunds(StoreManager.Instance.FundsOnShare);
		}

		TwitterManager.loginSucceededEvent -= OnLogin;
		TwitterAndroid.postStatusUpdate (AndroidTweetText);
		PlayerPrefs.SetInt (PlayerPrefsKeys.TwitterShare, 1);
	}

	void OnDestroy ()
	{
		TwitterManager.loginSucceededEvent -= OnLogin;
	}
}
