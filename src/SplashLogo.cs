/*
 * Draws the logo centred on the virtual canvas. With the default 500x211 size, its corner sits at
 * (390, 254.5).
 */
using UnityEngine;

public class SplashLogo : MonoBehaviour
{

    public Texture2D Logo;
    private Rect Rect;
    public int width = 500;
    public int height = 211;

    void Start()
    {
        Rect.width = width;
       Rect.height = height;
        Rect.x = (Menu.VirtualWidth - Rect.width) / 2f;
        Rect.y = (Menu.VirtualHeight - Rect.height) / 2f;
    }

    void OnGUI()
    {
		Menu.SetCenterMatrix ();
        if (Logo != null)
        {
            GUI.DrawTexture(Rect, Logo);
        }
    }
}
