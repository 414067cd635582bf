/*
 * Keeps one persistent listener object that caches the latest banner delivered by MoreGamers
 * events. Awake lets only the first instance survive scene loads and destroys any later copy.
 * OnEnable and OnDisable subscribe and unsubscribe the two static events as a pair, so a disabled
 * or destroyed object gets no callbacks. A received banner fills m_URLToOpen and m_bannerTexture,
 * and a failed load clears both, so other code can treat a null texture as no banner to show. Both
 * fields start null in Awake, before any event can arrive.
 */
using UnityEngine;
using MG.Events;
using System;

/// <summary>
/// More Gamers listener.
/// </summary>
public class MoreGamersListener : MonoBehaviour
{
    /// <summary>
    /// Whether to log banner information or not.
    /// </summary>
    [SerializeField]
    private bool m_debug = false;

    /// <summary>
    /// The banner give away link.
    /// </summary>
    public string m_URLToOpen = null;

    /// <summary>
    /// The banner image.
    /// </summary>
    public Texture2D m_bannerTexture = null;

    /// <summary>
    /// Singleton instance.
    /// </summary>
    public static MoreGamersListener Instance = null;

    /// <summary>
    /// Set by the first Awake and never cleared here, so every later copy destroys itself, even in
    /// a new scene.
    /// </summary>
    private static bool instanceCreated = false;

    /// <summary>
    /// <para>Awake is always called before any Start functions.</para>
    /// <para>This is useful to order the script execution</para>
    /// </summary>
    void Awake()
    {

        if (instanceCreated)
        {
            // Destroy is deferred, so the return is what keeps the duplicate from replacing
            // Instance or clearing the cached banner.
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        instanceCreated = true;

        Instance = this;
        m_URLToOpen = null;
        m_bannerTexture = null;
    }

    /// <summary>
    /// <para>This function is called when the object becomes enabled and active.</para>
    /// </summary>
    void OnEnable()
    {
        MoreGamers.OnBannerReceived += OnBannerReceivedHandler;
        MoreGamers.OnBannerFailedToLoad += OnBannerFailedToLoadHandler;
    }

    /// <summary>
    /// <para>This function is called when the behaviour becomes disabled () or inactive.</para>
    /// </summary>
    void OnDisable()
    {
        MoreGamers.OnBannerReceived -= OnBannerReceivedHandler;
        MoreGamers.OnBannerFailedToLoad -= OnBannerFailedToLoadHandler;
    }

    /// <summary>
    /// Once banner information is downloaded, it sends back an event with form data.
    /// </summary>
    /// <param name="sender">Who triggered the event</param>
    /// <param name="args">Event data</param>
    void OnBannerReceivedHandler(object sender, EventBannerArgs args)
    {
        if (m_debug)
            Debug.Log("Banner received: " + args.ClickURL);

        // Replaces any earlier banner, so the URL and the texture always come from the same event.
        m_URLToOpen = args.ClickURL;
        m_bannerTexture = args.Image;
    }

    /// <summary>
    /// Triggered when banner cannot be downloaded.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="args">Arguments.</param>
    void OnBannerFailedToLoadHandler(object sender, EventArgs args)
    {
        if (m_debug)
            Debug.Log("Banner failed to load");

        // Both are cleared together, so a stale link never pairs with a missing image.
        m_URLToOpen = null;
        m_bannerTexture = null;
    }
}
