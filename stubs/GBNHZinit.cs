// Stand-in for the maker's ads SDK start: a scene component that reports "loaded" to its
// listeners on Start.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GBNHZinit : MonoBehaviour
{
    static readonly List<Action<bool>> listeners = new List<Action<bool>>();
    static bool loaded;

    /// <summary>
    /// Adds the listener; if the SDK has already loaded, calls it with true at once.
    /// </summary>
    public static void AddOnLoadListener(Action<bool> listener)
    {
        if (listener == null)
        {
            return;
        }

        listeners.Add(listener);
        if (loaded)
        {
            listener(true);
        }
    }

    public static void RemoveOnLoadListener(Action<bool> listener)
    {
        listeners.Remove(listener);
    }

    void Start()
    {
        loaded = true;

        // A copy, since listeners may add or remove listeners while being called.
        Action<bool>[] current = listeners.ToArray();
        foreach (Action<bool> listener in current)
        {
            listener(true);
        }
    }

    void OnDestroy()
    {
        // A scene reload makes a new one, which loads again.
        loaded = false;
    }
}
