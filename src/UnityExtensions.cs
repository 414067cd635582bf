/*
 * Extension methods that find components on a GameObject by interface type. Both check that T is
 * an interface and otherwise log an error, returning null or an empty sequence. GetInterface
 * returns the first matching component or null.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class UnityExtensions {

    public static T GetInterface<T>(this Component inObj) where T : class
    {
        if (!typeof(T).IsInterface)
        {
            Debug.LogError(typeof(T).ToString() + ": is not an actual interface!");
            return null;
        }

        return inObj.GetComponents<Component>().OfType<T>().FirstOrDefault();
    }
    public static IEnumerable<T> GetInterfaces<T>(this Component inObj) where T : class
    {
        if (!typeof(T).IsInterface)
        {
            Debug.LogError(typeof(T).ToString() + ": is not an actual interface!");
            return Enumerable.Empty<T>();
        }

        return inObj.GetComponents<Component>().OfType<T>();
    }
}
