// Stand-in for the ObjectPool script (Spawn/Recycle extensions): a plain stand-in that keeps recycled clones per prefab.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPoolExtensions
{
    static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>(ReferenceEqualityComparer.Instance);
    static readonly Dictionary<GameObject, List<GameObject>> recycled = new Dictionary<GameObject, List<GameObject>>(ReferenceEqualityComparer.Instance);

    /// A recycled clone of prefab reactivated at position, else a new clone there.
    public static GameObject Spawn(this GameObject prefab, Vector3 position)
    {
        List<GameObject> kept;
        if (recycled.TryGetValue(prefab, out kept))
        {
            while (kept.Count > 0)
            {
                GameObject obj = kept[kept.Count - 1];
                kept.RemoveAt(kept.Count - 1);
                if (obj == null)
                {
                    prefabOf.Remove(obj);
                    continue;
                }
                obj.transform.position = position;
                obj.transform.rotation = Quaternion.identity;
                obj.SetActive(true);
                return obj;
            }
        }
        GameObject clone = Object.Instantiate(prefab, position, Quaternion.identity);
        prefabOf[clone] = prefab;
        return clone;
    }

    /// Deactivates a pooled clone and keeps it for its prefab; destroys any other object.
    public static void Recycle(this GameObject obj)
    {
        GameObject prefab;
        if (!prefabOf.TryGetValue(obj, out prefab))
        {
            Object.Destroy(obj);
            return;
        }
        obj.SetActive(false);
        List<GameObject> kept;
        if (!recycled.TryGetValue(prefab, out kept)) recycled[prefab] = kept = new List<GameObject>();
        kept.Add(obj);
    }
}
