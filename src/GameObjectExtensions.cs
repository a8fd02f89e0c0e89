using System.Collections.Generic;
using UnityEngine;

public static class GameObjectExtensions
{
    /// <summary>
    /// The first descendant with that name, searched child by child in depth, or null.
    /// </summary>
    public static GameObject FindInChildren(this GameObject go, string name)
    {
        foreach (Transform child in go.transform)
        {
            if (child.name == name)
            {
                return child.gameObject;
            }
            GameObject found = child.gameObject.FindInChildren(name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// All descendants with that tag, in hierarchy order.
    /// </summary>
    public static List<GameObject> FindInChildWithTag(this GameObject go, string tag)
    {
        List<GameObject> found = new List<GameObject>();
        foreach (Transform child in go.transform)
        {
            if (child.tag == tag)
            {
                found.Add(child.gameObject);
            }
            found.AddRange(child.gameObject.FindInChildWithTag(tag));
        }
        return found;
    }
}
