/*
 * Closes the exit prompt through the back-button handler when clicked.
 */
using UnityEngine;

public class MenuExitBackButton : MenuButton
{
    public override void OnClick()
    {
        AndroidNativeBackButton.Instance.GoBack();
    }
}
