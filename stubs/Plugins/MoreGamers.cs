// Plain stand-in for the More Gamers plugin: a banner request is answered a frame later with a
// blank image and a link to this machine.
using System;
using System.Collections;
using MG.Enums;
using MG.Events;
using UnityEngine;

public class MoreGamers : MonoBehaviour
{
    public static event EventHandler<EventBannerArgs> OnBannerReceived;
    // Never raised: the stand-in always delivers.
#pragma warning disable CS0067
    public static event EventHandler OnBannerFailedToLoad;
#pragma warning restore CS0067

    public void banner(BannerSize size)
    {
        Debug.Log("More Gamers: banner " + size + " requested");
        StartCoroutine(Answer(size));
    }

    private IEnumerator Answer(BannerSize size)
    {
        yield return null;
        Texture2D image = new Texture2D(1, 1) { name = "More Gamers " + size + " banner" };
        OnBannerReceived?.Invoke(this, new EventBannerArgs { ClickURL = "http://localhost/more-gamers", Image = image });
    }
}

namespace MG.Enums
{
    public enum BannerSize { Square, Wide, Smart }
}

namespace MG.Events
{
    public class EventBannerArgs : EventArgs
    {
        public string ClickURL;
        public Texture2D Image;
    }
}

namespace MG.Utils
{
    // A kept GameObject holding T.
    public static class Singleton<T> where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    UnityEngine.Object.DontDestroyOnLoad(go);
                    instance = go.AddComponent<T>();
                }
                return instance;
            }
        }
    }
}
