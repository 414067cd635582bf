/*
 * Quits the application when this menu button is clicked.
 */
using UnityEngine;

public class MenuExitButton : MenuButton
{
    public override void OnClick()
    {
        Application.Quit();
    }
}
