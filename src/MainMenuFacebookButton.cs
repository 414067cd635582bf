/*
 * A main-menu button that opens the Facebook share dialog on Android and rewards the first
 * successful share. It stops drawing once the FacebookShare pref is set. A click initialises the
 * plugin, sends the link, name, caption, description and picture, and then waits for the success
 * event. That handler grants StoreManager's FundsOnShare only while the pref is unset, and then
 * sets the pref.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMenuFacebookButton : MenuButton
{
	[Header ("Facebook (Android)")]
	public bool PrintHash;
	public string AndroidLink;
	public string AndroidName;
	public string AndroidCaption;
	public string AndroidDescription;
	public string PictureUrl;

	[Header ("Facebook (Web)")]
	public string WebLink;

	public override void OnDraw ()
	{
		bool shared = PlayerPrefs.GetInt (PlayerPrefsKeys.FacebookShare, 0) > 0;
		if (shared)
			return;
		base.OnDraw ();
	}

	public override void OnClick ()
	{
		FacebookAndroid.init (this.PrintHash);
		var data = new Dictionary<string, object> ();
		data.Add ("link", this.AndroidLink);
		data.Add ("name", this.AndroidName);
		data.Add ("caption", this.AndroidCaption);
		data.Add ("description", this.AndroidDescription);
		data.Add ("picture", this.PictureUrl);
        FacebookAndroid.showFacebookShareDialog (data);
		// Removing before adding keeps repeated clicks from stacking duplicate handlers on the
		// static event.
		FacebookManager.shareDialogSucceededEvent -= FacebookManager_shareDialogSucceededEvent;
		FacebookManager.shareDialogSucceededEvent += FacebookManager_shareDialogSucceededEvent;
	}

	void FacebookManager_shareDialogSucceededEvent (Dictionary<string, object> obj)
	{
		bool shared = PlayerPrefs.GetInt (PlayerPrefsKeys.FacebookShare, 0) > 0;
		if (!shared && StoreManager.Instance.FundsOnShare > 0)
		{
			SoundManager.Instance.PlayCoin();
			StoreManager.Instance.AddFunds(StoreManager.Instance.FundsOnShare);
		}
		
		FacebookManager.shareDialogSucceededEvent -= FacebookManager_shareDialogSucceededEvent;
		PlayerPrefs.SetInt (PlayerPrefsKeys.FacebookShare, 1);
	}

	void OnDestroy ()
	{
		// Unsubscribes so that the static event keeps no reference to a destroyed button.
		FacebookManager.shareDialogSucceededEvent -= FacebookManager_shareDialogSucceededEvent;
	}
}
