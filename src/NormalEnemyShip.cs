/*
 * Rotates every cannon of a normal enemy ship toward the Player on the horizontal plane. The
 * cannons are gathered once from the parents of its weapons and eased toward the Player each
 * frame. The pause overrides freeze the turning, and destruction leaves a collectable at the
 * ship's position.
 */
using System.Collections.Generic;
using UnityEngine;

public class NormalEnemyShip : Enemy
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
                // Gathering happens once, because the flag is set on the final index. With no
                // weapons the flag never becomes true, and the aiming loop never runs.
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
                // Looked up by tag whenever the reference is empty, including after the Player
                // object is destroyed.
                target = GameObject.FindGameObjectWithTag("Player");
            }

            if (allCannonTransformAssigned)
            {
                for (int i = 0; i < this.canonTransfrom.Count; i++)
                {
                    if (this.canonTransfrom[i] != null && target != null)
                    {
                        Vector3 lookAtPos = target.transform.position - this.canonTransfrom[i].position;
                        // Without zeroing y, a Player above or below would tilt the cannons.
                        lookAtPos.y = 0;
                        Quaternion lookAtRot = Quaternion.LookRotation(lookAtPos);
                        // The world rotation is slerped toward the world-space direction, so the
                        // ship's own rotation does not turn the cannons away.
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
