/*
 * Returns a pooled cloud to its ObjectRecycler when it leaves the enemy trigger box; clearing the
 * reference afterwards stops it from being freed twice.
 */
using UnityEngine;

public class Cloud : MonoBehaviour {

    [SerializeField]
    private ObjectRecycler m_ParentReff;

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "EnemyTriggerBox" && m_ParentReff != null)
        {
            m_ParentReff.freeObject(gameObject);
            m_ParentReff = null;
        }
    }

    public void Init(ObjectRecycler a_reff)
    {
        m_ParentReff = a_reff;
    }
}
