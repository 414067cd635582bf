// Plain stand-in for the Prime31 Play Game Services plugin: sign-in succeeds a frame later; the
// leaderboards screen is printed.
using System;
using UnityEngine;

public static class PlayGameServices
{
    private static bool signedIn;

    public static bool isSignedIn() { return signedIn; }

    public static void authenticate()
    {
        Debug.Log("Play Games: signing in");
        Later.Run(() =>
        {
            signedIn = true;
            GPGManager.authenticationSucceededEvent?.Invoke("player");
        });
    }

    public static void showLeaderboards() { Debug.Log("Play Games: leaderboards shown"); }
}

public static class GPGManager
{
    public static Action<string> authenticationSucceededEvent;
}
