/*
 * Relays its trigger contacts to the Weapon found under its parent, but only once it has touched a
 * collider tagged EnemyTriggerBox. From then on, it also turns toward the main camera each frame.
 */
using UnityEngine;

public class WeaponCollider : MonoBehaviour
{
    Weapon weaponScript;
    bool isActive = false;
    float rotationSpeed = 7;

    void Update()
    {
        if (weaponScript == null)
        {
            Transform parent = this.transform.parent;
            // Searches the parent and all its descendants, this object included, and retries each
            // frame until a Weapon is found.
            weaponScript = parent.GetComponentInChildren<Weapon>();
        }

        if (isActive)
        {
            Vector3 lookpos = Camera.main.transform.position - this.transform.position;
            Quaternion rotateAngle = Quaternion.LookRotation(lookpos, Vector3.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotateAngle, Time.deltaTime * rotationSpeed);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // Activation is one-way, and the contact that activates it is forwarded too.
        if (col.tag == "EnemyTriggerBox" && !isActive)
            isActive = true;

        if (isActive && weaponScript)
            weaponScript.TriggerEnterChild(col);
    }
    void OnTriggerStay(Collider col)
    {
        if (isActive && weaponScript)
            weaponScript.TriggerStayChild(col);
    }
    void OnTriggerExit(Collider col)
    {
        if (isActive && weaponScript)
            weaponScript.TriggerExitChild(col);
    }
}
