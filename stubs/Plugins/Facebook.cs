// Plain stand-in for the Prime31 Facebook plugin for Android: the share dialog is printed and
// succeeds a frame later.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FacebookAndroid
{
    public static void init(bool printKeyHash) { Debug.Log("Facebook: init"); }

    public static void showFacebookShareDialog(Dictionary<string, object> parameters)
    {
        Debug.Log("Facebook: share dialog " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
        Later.Run(() => FacebookManager.shareDialogSucceededEvent?.Invoke(parameters));
    }
}

public static class FacebookManager
{
    public static Action<Dictionary<string, object>> shareDialogSucceededEvent;
}
