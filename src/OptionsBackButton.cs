/*
 * Returns the shared menu to the "Main" screen when clicked.
 */
using UnityEngine;

public class OptionsBackButton : MenuButton
{
	public override void OnClick ()
	{
		Menu.Activate ("Main");
	}
}
