/*
 * Measures a road piece's length along z from the combined bounds of all its child renderers, so
 * Track can butt the next piece against it.
 */
using UnityEngine;

public class TrackPart : MonoBehaviour
{
    /// <summary>
    /// Hidden in the Inspector because Awake always overwrites it.
    /// </summary>
    [HideInInspector]
    public float Length = 0;

    public float LenghtOffset;
    private void Awake()
    {
        float minZ = float.MaxValue;
        float maxZ = float.MinValue;

        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        foreach (Renderer r in renderers)
        {
            minZ = Mathf.Min(minZ, r.bounds.min.z);
            maxZ = Mathf.Max(maxZ, r.bounds.max.z);
        }

        Length = maxZ - minZ;
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
