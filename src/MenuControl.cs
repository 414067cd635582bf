/*
 * Defines the alignment choices and the base class for menu controls. MenuScreen draws these
 * controls each frame and forwards Show and Hide to them.
 */
using UnityEngine;

[System.Serializable]
public enum MenuAlignment
{
    MiddleLeft,
    MiddleCenter,
    MiddleRight,
    TopRight,
}

public abstract class MenuControl : MonoBehaviour
{
    public MenuAlignment Alignment;

    protected Menu Menu
    {
        get { return Menu.Instance; }
    }

    public abstract void Draw();

    public virtual void Show()
    {
    }

    public virtual void Hide()
    {
    }
}
