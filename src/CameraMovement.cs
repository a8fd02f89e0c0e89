/*
 * Pushes the camera forward along world z every frame unless a game pause event has set isPaused.
 * The pause and unpause handlers are registered on enable and removed on disable.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public float Speed;
    public GameObject player;
    private bool isPaused = false;

    void Start()
    {

    }

    void Update()
    {
        if (isPaused)
        {
            return;
        }
        // Speed is added once per rendered frame and not scaled by Time.deltaTime, so the distance
        // covered each second follows the frame rate.
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + Speed);
    }

    private void OnEnable()
    {
        if (EventManager.Instance)
        {
            EventManager.Instance.RegisterEvent(EventManager.eGameEvents.GamePaused, OnGamePaused);
            EventManager.Instance.RegisterEvent(EventManager.eGameEvents.GameUnPaused, OnGameUnPaused);
        }
    }

    private void OnDisable()
    {
        if (EventManager.Instance)
        {
            EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.GamePaused, OnGamePaused);
            EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.GameUnPaused, OnGameUnPaused);
        }
    }

    private void OnGamePaused(params object[] args)
    {
        isPaused = true;
    }

    private void OnGameUnPaused(params object[] args)
    {
        isPaused = false;
    }
}
