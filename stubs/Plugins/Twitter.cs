// Plain stand-in for the Prime31 Twitter plugin for Android: login succeeds a frame later and
// leaves the user logged in; posts are printed.
using System;
using UnityEngine;

public static class TwitterAndroid
{
    private static bool loggedIn;

    public static void init(string consumerKey, string consumerSecret, string callbackUrlScheme) { }

    public static bool isLoggedIn() { return loggedIn; }

    public static void showLoginDialog(bool useExternalBrowserForAuthentication)
    {
        Debug.Log("Twitter: login dialog");
        Later.Run(() =>
        {
            loggedIn = true;
            TwitterManager.loginSucceededEvent?.Invoke("player");
        });
    }

    public static void postStatusUpdate(string status) { Debug.Log("Twitter: posted \"" + status + "\""); }
}

public static class TwitterManager
{
    public static Action<string> loginSucceededEvent;
}
