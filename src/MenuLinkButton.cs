/*
 * Opens the configured Link URL when this menu button is clicked.
 */
using UnityEngine;

public class MenuLinkButton : MenuButton
{
	public string Link;
	
	public override void OnClick ()
	{
		Application.OpenURL (Link);
	}
}
