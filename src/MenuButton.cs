/*
 * Base for menu buttons: draws a GUI button and, when it is clicked while the menu isn't loading,
 * plays a click sound and calls OnClick.
 */
using UnityEngine;

public abstract class MenuButton : MenuControl
{
    public GUIStyle Style;
    public Rect Position;
    public string Text;

    public abstract void OnClick();

    public override void Draw()
    {
        OnDraw();
    }

    public virtual void OnDraw()
    {
        if (GUI.Button(Position, Text, Style))
            if (!Menu.Loading)
            {
                SoundManager.Instance.PlayClick();
                OnClick();
            }
    }
}
