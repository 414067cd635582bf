// Part of the plugin stand-ins: runs a device's or a service's answer one frame later, as the real
// plugins deliver theirs.
using System;
using System.Collections;
using UnityEngine;

internal class Later : MonoBehaviour
{
    private static Later runner;

    public static void Run(Action answer)
    {
        if (runner == null)
        {
            GameObject go = new GameObject("Plugin answers");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<Later>();
        }
        runner.StartCoroutine(NextFrame(answer));
    }

    private static IEnumerator NextFrame(Action answer)
    {
        yield return null;
        answer();
    }
}
