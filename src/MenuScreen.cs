/*
 * A group of menu controls that draws only while Active. Awake collects the parent Menu and every
 * MenuControl beneath this screen. OnGUI draws each enabled control under the matrix for its
 * alignment, tinted by the accent color. Show and Hide set Active and forward to every control.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuScreen : MonoBehaviour
{
    private Menu Menu;
    public bool Active;

    [HideInInspector]
    public List<MenuControl> Controls;

    private void Awake()
    {
        // Requires the screen to be a direct child of the Menu object.
        Menu = transform.parent.GetComponent<Menu>();
        Controls = new List<MenuControl>(transform.GetComponentsInChildren<MenuControl>());
    }

    void Start()
    {

    }

    void Update()
    {

    }

    void OnGUI()
    {
        if (!Active)
            return;

        Color oldColor = GUI.color;
        GUI.color = Menu.Accent;
        foreach (MenuControl control in Controls)
        {
            if (control.enabled)
            {
                Menu.SetMatrix(control.Alignment);
                control.Draw();
            }
        }
        GUI.color = oldColor;
    }

    public void Show()
    {
        Active = true;
        foreach (MenuControl control in Controls)
        {
            control.Show();
        }
    }

    public void Hide()
    {
        Active = false;
        foreach (MenuControl control in Controls)
        {
            control.Hide();
        }
    }
}
