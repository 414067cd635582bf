/*
 * Requests a banner from the ad plugin when its screen is shown, square or wide according to
 * AdManager's settings. Once the listener has a texture, it draws that texture as a button. A
 * click while the menu isn't loading records an analytics event, plays the click sound and opens
 * the listener's URL.
 */
using UnityEngine;

public class MoreGamersPlaceholder : MenuControl
{
    public Rect Position;
    public GUIStyle Style;

    public override void Show()
    {
        if(AdManager.Instance.MoreGamersBanners)
        {
            if(AdManager.Instance.MoreGamersSquare)
               MG.Utils.Singleton<MoreGamers>.Instance.banner(MG.Enums.BannerSize.Square);
            else
               MG.Utils.Singleton<MoreGamers>.Instance.banner(MG.Enums.BannerSize.Wide);
        }
    }

    public override void Draw()
    {
        if (MoreGamersListener.Instance.m_bannerTexture == null)
            return;

        Style.normal.background = MoreGamersListener.Instance.m_bannerTexture;
		Style.active.background = MoreGamersListener.Instance.m_bannerTexture;

        if (GUI.Button(Position, string.Empty, Style))
        {
            if (!Menu.Loading)
            {
				AnalyticsManager.Instance.MoreGamersClick(string.Empty);
                SoundManager.Instance.PlayClick();
                Application.OpenURL(MoreGamersListener.Instance.m_URLToOpen);
            }
        }
    }
}
