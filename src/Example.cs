using MG.Enums;
using MG.Utils;
using UnityEngine;

/// <summary>
/// Example of how to use the More Games Unity plugin.
/// </summary>
public class Example : MonoBehaviour
{
    /// <summary>
    /// On Start call the banner method.
    /// </summary>
    void Start()
    {
        // Request from More Games servers a smart banner and once is downloaded, show it to the user.
        Singleton<MoreGamers>.Instance.banner(BannerSize.Smart);
    }
}
