/*
 * Shell projectile that copies its Speed into the z part of its AutoMoveAndRotate motion once, in
 * Start. Start does not run again when a pooled shell is reused.
 */
using UnityEngine;
using UnityStandardAssets.Utility;

public class BarrageShell : Projectile
{
    AutoMoveAndRotate autoMoveRef;
    // Use this for initialization
    void Start()
    {
        autoMoveRef = this.GetComponent<AutoMoveAndRotate>();

        if (autoMoveRef)
        {
            autoMoveRef.moveUnitsPerSecond.value.z = Speed; 
        }
    }

    void Update()
    {

    }

    void OnTriggerExit(Collider other)
    { 
        base.OnTriggerExit(other);
    }
}
