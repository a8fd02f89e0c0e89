/*
 * Homing projectile. While it has no active target it flies straight along its forward axis:
 * player missiles try to pick a target every frame, and enemy missiles lock onto the Player. Once
 * it has a target, it keeps moving forward while slerping its heading toward it.
 */
using UnityEngine;
using System;
public class Missile : Projectile
{
    [SerializeField]
    private Transform target;

    /// <summary>
    /// One generator per missile, used only to choose a random rocket target.
    /// </summary>
    System.Random random = new System.Random();
    public Transform Target
    {
        get
        {

            return target;
        }
        set
        {
            target = value;
        }
    }

    #region Unity_Functions

    public override void OnEnable()
    {
        // Set before base.OnEnable, because that call starts the auto-destroy coroutine, which
        // builds its wait from autoDestroyTime straight away.
        autoDestroyTime = 6;
        base.OnEnable();
    }

    void TargetEnemies()
    {
        if (GameVars.BossSpawned)
        {
            var bossObject = GameObject.FindGameObjectWithTag("EnemyBoss");
            if (bossObject)
            {
                var bossScript = bossObject.transform.GetChild(0).GetComponent<EnemyBosses>();
                if (bossScript)
                {
                    // The current stage must index into WeaponStages; past the last stage, Target
                    // is left unchanged.
                    if (bossScript.GetCurrentStage < bossScript.WeaponStages.Count)
                    {
                        var weaponsObject = bossScript.WeaponStages[bossScript.GetCurrentStage];

                        for (int i = 0; i < weaponsObject.Weapons.Count; i++)
                        {
                            // Takes the first weapon in the stage whose object is active; if none
                            // is active, Target keeps its value.
                            if (weaponsObject.Weapons[i].weapon.gameObject.activeSelf == true)
                            {
                                Target = weaponsObject.Weapons[i].weapon.transform;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    Debug.LogWarning("Enemyboss Script not found on enemy boss object.");
                }
            }
            else
            {
                Debug.LogWarning("Enemyboss Not found.");
            }
        }
        else
        {
            if (EnemyController.Instance)
            {
                if (EnemyController.Instance.RocketTargetEnemies.Count > 0)
                {
                    // Next excludes its upper bound, so with 3 candidates the index is 0, 1 or 2.
                    int targetIndex = random.Next(0, EnemyController.Instance.RocketTargetEnemies.Count);
                    Target = EnemyController.Instance.RocketTargetEnemies[targetIndex].transform;
                }
            }
            else
            {
                Debug.LogWarning(":: Missile :: Start() :: EnemyController ref not found.");
            }
        }
    }

    private void Update()
    {
        // A deactivated target counts as lost, so the missile goes back to flying straight and
        // searching.
        if (Target == null || (Target != null && !Target.gameObject.activeSelf))
        {
            if (this.gameObject.tag == "PlayerBullet")
                TargetEnemies();

            // The missile does not turn on a searching frame; a newly chosen target steers it only
            // from the next frame.
            transform.position += transform.forward * Time.deltaTime * Speed;
            if (this.gameObject.tag == "EnemyBullet")
            {
                var player = GameObject.FindGameObjectWithTag("Player");
                if (player != null)
                {
                    Target = player.transform;
                }
            }
        }
        else
        {
            transform.position += transform.forward * Time.deltaTime * Speed;
            // TurnSpeed times deltaTime is the fraction of the remaining angle turned each frame,
            // clamped at 1 by Slerp.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.position - transform.position), TurnSpeed * Time.deltaTime);
        }
    }

    #endregion

    public override void OnDisable()
    {
        base.OnDisable();
    }
}
