/*
 * Opens the configured RateLink URL when this menu button is clicked.
 */
using UnityEngine;

public class MainMenuRateButton : MenuButton
{
	public string RateLink;

	public override void OnClick ()
    {
        Application.OpenURL(RateLink);
	}
}
