/*
 * Swings a tank's turret toward the Player on the horizontal plane every unpaused frame, using the
 * inspector's cannon or the parent of the first weapon, and drops a collectable when the tank is
 * destroyed.
 */
using UnityEngine;

public class Tank : Enemy
{
    [SerializeField]
    private Transform canonTransfrom;
    [SerializeField]
    private GameObject target;

    bool isGamePaused = false;

    [SerializeField]
    private bool isLookAt = true;

    [SerializeField]
    private float lookAtSpeed = 1;
    #region Unity_Function

    public override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        // While paused, Update returns at once, so the turret holds its heading.
        if (isGamePaused) return;

        if (isLookAt)
        {
            if (canonTransfrom == null && WeaponsList.Length > 0 && WeaponsList[0] != null)
            {
                canonTransfrom = WeaponsList[0].transform.parent;
            }
            if (target == null)
            {
                target = GameObject.FindGameObjectWithTag("Player");
            }

            if (canonTransfrom != null && target != null)
            {
                Vector3 lookAtPos = target.transform.position - canonTransfrom.position;
                // Without zeroing y, a target above or below would tilt the turret.
                lookAtPos.y = 0;
                Quaternion lookAtRot = Quaternion.LookRotation(lookAtPos);
                // Slerp clamps its factor at 1, so a large lookAtSpeed or a long frame snaps the
                // turret straight to the target direction.
                canonTransfrom.rotation = Quaternion.Slerp(canonTransfrom.rotation, lookAtRot, Time.deltaTime * lookAtSpeed);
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
        isGamePaused = true;
    }
    public override void OnGameUnPaused(params object[] args)
    {
        base.OnGameUnPaused(args);
        isGamePaused = false;
    }

    #endregion
}
