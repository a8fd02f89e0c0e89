/*
 * Aims a ground launcher at the Player. Each unpaused frame, it yaws one cannon transform toward
 * the Player's horizontal position: the inspector's transform, or else the parent of the first
 * weapon. On destruction it spawns a collectable where it stood.
 */
using UnityEngine;

public class MissilePad : Enemy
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
        if (isGamePaused) return;

        if (isLookAt)
        {
            // Resolved lazily, and retried each frame until WeaponsList has a non-null first
            // entry.
            if (canonTransfrom == null && WeaponsList.Length > 0 && WeaponsList[0] != null)
            {
                canonTransfrom = WeaponsList[0].transform.parent;
            }
            if (target == null)
            {
                // Searched for by tag every frame while no Player is found.
                target = GameObject.FindGameObjectWithTag("Player");
            }

            if (canonTransfrom != null && target != null)
            {
                Vector3 lookAtPos = target.transform.position - canonTransfrom.position;
                // Zeroing y keeps the aim level, so only the yaw changes.
                lookAtPos.y = 0;
                Quaternion lookAtRot = Quaternion.LookRotation(lookAtPos);
                // World rotation is set here, as in the ships.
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
