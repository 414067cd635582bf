// Plain stand-in for the Prime31 Google billing plugin: billing reports itself supported, and
// every purchase answers unpaid a frame later. Only the tests may switch it to paid.
using System;
using UnityEngine;

public static class GoogleIAB
{
    internal static bool paid;

    public static void init(string publicKey)
    {
        Later.Run(() => GoogleIABManager.billingSupportedEvent?.Invoke());
    }

    public static void purchaseProduct(string sku)
    {
        Debug.Log("Google billing: purchase " + sku);
        Later.Run(() =>
        {
            if (paid) GoogleIABManager.purchaseSucceededEvent?.Invoke(sku);
            else GoogleIABManager.purchaseFailedEvent?.Invoke("unpaid");
        });
    }
}

public static class GoogleIABManager
{
    public static Action billingSupportedEvent;
    public static Action<string> purchaseSucceededEvent;
    public static Action<string> purchaseFailedEvent;
}
