// Replacement for the GoKit tween library: the members that the game calls, doing the real work.
// positionTo and eulerAnglesTo move a transform over a duration with cubic in-out easing, and a new
// tween of a property replaces one still running on the same transform.
using System.Collections.Generic;
using UnityEngine;

public enum GoEaseType { CubicInOut }

public enum GoDuplicatePropertyRuleType { RemoveRunningProperty }

public class Go : MonoBehaviour
{
    public static GoDuplicatePropertyRuleType duplicatePropertyRule;
    public static GoEaseType defaultEaseType;

    private class Tween
    {
        public Transform target;
        public bool angles;
        public Vector3 from, to;
        public float duration, elapsed;
    }

    private static Go runner;
    private readonly List<Tween> tweens = new List<Tween>();

    internal static void Add(Transform target, bool angles, float duration, Vector3 to)
    {
        if (runner == null)
        {
            GameObject go = new GameObject("GoKit");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<Go>();
        }
        runner.tweens.RemoveAll(t => t.target == target && t.angles == angles);
        Vector3 from = angles ? target.eulerAngles : target.position;
        runner.tweens.Add(new Tween { target = target, angles = angles, from = from, to = to, duration = duration });
    }

    private static float CubicInOut(float t)
    {
        return t < 0.5f ? 4f * t * t * t : 1f - (2f - 2f * t) * (2f - 2f * t) * (2f - 2f * t) / 2f;
    }

    private void Update()
    {
        foreach (Tween t in tweens.ToArray())
        {
            if (t.target == null)
            {
                tweens.Remove(t);
                continue;
            }
            t.elapsed += Time.deltaTime;
            float k = t.duration > 0f ? Mathf.Clamp01(t.elapsed / t.duration) : 1f;
            Vector3 value = Vector3.Lerp(t.from, t.to, CubicInOut(k));
            if (t.angles) t.target.eulerAngles = value;
            else t.target.position = value;
            if (k >= 1f) tweens.Remove(t);
        }
    }
}

public static class GoKitTransformExtensions
{
    public static void positionTo(this Transform transform, float duration, Vector3 endValue) { Go.Add(transform, false, duration, endValue); }
    public static void eulerAnglesTo(this Transform transform, float duration, Vector3 endValue) { Go.Add(transform, true, duration, endValue); }
}
