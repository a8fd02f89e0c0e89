/*
 * Child trigger that passes the player's presence on to the parent Hostage. Any collider that
 * enters makes it turn toward the main camera each frame, but only the player leaving stops that.
 * While the player stays inside, its position is passed up on each physics step.
 */
using UnityEngine;

public class HostageCollider : MonoBehaviour 
{
    Hostage parentScript;
    bool active;
    void Start()
    {
        parentScript = transform.parent.gameObject.GetComponent<Hostage>();
    }

    void Update()
    {
        if (active)
        {
            transform.LookAt(Camera.main.transform.position);
        } 
    }

    void OnTriggerEnter(Collider col)
    {
        active = true;
    }

    void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            parentScript.TriggerStayChild(col.gameObject.transform.position);
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            parentScript.TriggerExitChild(col.gameObject.transform.position);
            active = false;
        }

        if (col.gameObject.tag == "Player")
        {
            parentScript.PlayerMovedOut();
        }
    }
}
