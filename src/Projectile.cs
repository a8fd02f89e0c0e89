/*
 * Base behaviour for bullets and missiles. It holds tunable speed, damage and turn speed, and
 * hands itself back through onHit in two cases: when it leaves a Boundingbox trigger, or when
 * autoDestroyTime runs out, which also plays an explosion particle. Pause events from EventManager
 * can only delay that timeout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Projectile : MonoBehaviour
{

    #region Public_Variables

    /// <summary>
    /// Invoked with this GameObject. DestroyBullet does nothing else, so without a subscriber the
    /// projectile stays alive.
    /// </summary>
    public OnObjectRecycleEvent onHit;
    #endregion


    #region Private_Variables

    [SerializeField]
    private float speed = 10f;

    [SerializeField]
    private int damage = 50;

    [SerializeField]
    private float turnSpeed = 1f;

    bool isGamePaused = false;

    /// <summary>
    /// Both values are read in OnEnable, so a subclass must change them before calling
    /// base.OnEnable.
    /// </summary>
    protected bool autoDestroy = true;
    protected float autoDestroyTime = 6;

    #endregion

    #region Public Callbacks

    public float Speed
    {
        get { return speed; }
        set { speed = value; }
    }

    public int Damage
    {
        get { return damage; }
        set { damage = value; }
    }

    public float TurnSpeed
    {
        get { return turnSpeed; }
        set { turnSpeed = value; }
    }
    #endregion

    #region Unity_Function Declaration

    protected virtual void OnTriggerExit(Collider other)
    {
        if (other.tag == "Boundingbox")
        {
            DestroyBullet();
        }
    }

    public void DestroyBullet()
    {
        if (onHit != null)
            onHit(this.gameObject);
    }

    /// <summary>
    /// Must match the coroutine's method name, because StartCoroutine with a string looks the
    /// method up by name.
    /// </summary>
    const string AUTODESTROYCOROUTINE = "WaitToAutoDestroy"; 

    #endregion

    #region Overrideable_Function


    public virtual void OnEnable()
    {
        if (EventManager.Instance)
        {
            EventManager.Instance.RegisterEvent(EventManager.eGameEvents.GamePaused, OnGamePaused);
            EventManager.Instance.RegisterEvent(EventManager.eGameEvents.GameUnPaused, OnGameUnPaused);
        }
        // Deactivating the object stops its coroutines, so each enable starts a fresh timer.
        if (autoDestroy)
            StartCoroutine(AUTODESTROYCOROUTINE);
    }
    public virtual void OnDisable()
    {
        if (EventManager.Instance)
        {
            EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.GamePaused, OnGamePaused);
            EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.GameUnPaused, OnGameUnPaused);
        }
    }
    #endregion

    #region OnEventTriggerFunction

    void OnGamePaused(params object[] args)
    {
        isGamePaused = true;
    }
    void OnGameUnPaused(params object[] args)
    {
        isGamePaused = false;
    }

    #endregion


    IEnumerator WaitToAutoDestroy()
    {
        yield return new WaitForSeconds(autoDestroyTime);
        // The pause flag is checked only after the wait, so a pause lengthens the lifetime only if
        // it is still on when the wait ends.
        while (isGamePaused)
        {
            yield return null;
        }

        if (VisualEffectsHandler.Instance)
            VisualEffectsHandler.Instance.GetParticle(EParticles.Explosion_3, transform.position);
        else
            Debug.LogWarning(":: Missile.cs :: WaitToAutoDesroy :: VisualEffectsHandler Instance not found.");

        this.DestroyBullet();
    }
}
