// Part of the plugin stand-ins: runs a device's or a service's answer at the end of the next frame,
// as the real plugins deliver theirs a frame later.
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
        yield return new WaitForEndOfFrame();
        answer();
    }
}
