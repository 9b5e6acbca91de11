/*
 * Two static per-type free lists for reusing MonoBehaviours. Pooler deactivates the whole
 * GameObject, while PoolerComponent only disables the component. Each closed type T has its own
 * queue.
 */
using System.Collections.Generic;
using UnityEngine;

#region Static Pooler Class

public static class Pooler<T> where T : MonoBehaviour
{
    private static readonly Queue<T> Pooled = new Queue<T>();

    public static T Get()
    {
        T item = null;
        // Entries destroyed while pooled compare equal to null in Unity and are skipped. An empty
        // or exhausted queue yields null.
        while (Pooled.Count > 0)
        {
            item = Pooled.Dequeue();
            if (item != null) break;
        }
        return item;
    }

    public static void Pool(T t)
    {
        t.gameObject.SetActive(false);
        Pooled.Enqueue(t);
    }
}

#endregion

#region Static PoolerComponent Class

public static class PoolerComponent<T> where T : MonoBehaviour
{
    private static readonly Queue<T> Pooled = new Queue<T>();

    public static T Get()
    {
        T item = null;
        while (Pooled.Count > 0)
        {
            item = Pooled.Dequeue();
            if (item != null) break;
        }
        return item;
    }

    public static void Pool(T t)
    {
        t.enabled = false;
        Pooled.Enqueue(t);
    }
}

#endregion
