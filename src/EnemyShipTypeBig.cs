/*
 * Turns each of the big ship's cannons toward the object tagged Player in the horizontal plane. It
 * first collects the cannons from the parents of its weapons, then eases their world rotation a
 * little every frame. The overridden pause handlers stop the turning, and destruction spawns a
 * collectable at the ship's position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyShipTypeBig : Enemy
{
    [SerializeField]
    private List<Transform> canonTransfrom;
    [SerializeField]
    private GameObject target;

    private bool isGamePaused = false;
    private bool allCannonTransformAssigned;

    [SerializeField]
    private bool isLookAt = true;
    [SerializeField]
    private float lookAtSpeed = 1;

    #region Unity_Function

    public override void Start()
    {
        allCannonTransformAssigned = false;
        base.Start();
    }

    // Update is called once per frame
    private void Update()
    {
        if (isGamePaused) return;

        if (isLookAt)
        {
            if (!allCannonTransformAssigned)
            {
                // This runs only once, because the flag is set on the last index. An empty
                // WeaponsList leaves the flag false, so no cannon ever turns.
                for (int i = 0; i < WeaponsList.Length; i++)
                {
                    if (WeaponsList[i].gameObject != null)
                    {
                        this.canonTransfrom.Add(WeaponsList[i].transform.parent);
                    }

                    if (i == WeaponsList.Length - 1)
                        allCannonTransformAssigned = true;
                }
            }

            if (target == null)
            {
                target = GameObject.FindGameObjectWithTag("Player");
            }

            if (allCannonTransformAssigned)
            {
                for (int i = 0; i < this.canonTransfrom.Count; i++)
                {
                    if (this.canonTransfrom[i] != null && target != null)
                    {
                        Vector3 lookAtPos = target.transform.position - this.canonTransfrom[i].position;
                        // Dropping the height difference keeps the aim level, so the cannons only
                        // yaw.
                        lookAtPos.y = 0;
                        Quaternion lookAtRot = Quaternion.LookRotation(lookAtPos);
                        // Slerp clamps its factor at 1. At 60 fps with lookAtSpeed 1, each frame
                        // closes about a sixtieth of the remaining angle, so the turn eases in
                        // without overshooting.
                        this.canonTransfrom[i].rotation = Quaternion.Slerp(this.canonTransfrom[i].rotation, lookAtRot, Time.deltaTime * lookAtSpeed);
                    }
                }
            }
        }
    }

    #endregion

    public override void SelfDestroyed()
    {
        GameManager.I.SpawnCollectable(this.transform.position);
    }

    #region OnEventTriggerFunction

    public override void OnGamePaused(params object[] args)
    {
        base.OnGamePaused(args);
        this.isGamePaused = true;
    }
    public override void OnGameUnPaused(params object[] args)
    {
        base.OnGameUnPaused(args);
        this.isGamePaused = false;
    }

    #endregion
}
