/*
 * Deactivates its GameObject in Awake unless Platforms lists the running platform. In the editor,
 * listing Android is also enough to stay active.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlatformDependent : MonoBehaviour
{
    public const RuntimePlatform EditorEmulatedPlatform = RuntimePlatform.Android;

    public List<RuntimePlatform> Platforms = new List<RuntimePlatform>();

    void Awake()
    {
        if (Application.isEditor && Platforms.Contains(PlatformDependent.EditorEmulatedPlatform))
            return;
        else if (!Platforms.Contains(Application.platform))
            gameObject.SetActive(false);
    }
}
