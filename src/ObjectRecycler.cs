using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pool of inactive copies of one prefab. A copy is in use while it is active.
/// </summary>
[System.Serializable]
public class ObjectRecycler
{
    [SerializeField]
    private List<GameObject> m_Objects = new List<GameObject>();

    public ObjectRecycler(GameObject a_prefab, int a_count, GameObject a_parent)
    {
        for (int i = 0; i < a_count; i++)
        {
            GameObject go = UnityEngine.Object.Instantiate(a_prefab) as GameObject;
            go.transform.SetParent(a_parent.transform);
            go.SetActive(false);
            m_Objects.Add(go);
        }
    }

    /// <summary>
    /// An inactive copy, or null when every copy is in use.
    /// </summary>
    public GameObject nextFree
    {
        get
        {
            foreach (GameObject go in m_Objects)
            {
                if (!go.activeSelf)
                {
                    return go;
                }
            }
            return null;
        }
    }

    public void freeObject(GameObject a_object)
    {
        a_object.SetActive(false);
    }
}
