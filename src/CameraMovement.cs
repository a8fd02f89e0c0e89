using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public float Speed;
    public GameObject player;

    void Start()
    {

    }

    void Update()
    {
        // Moves a fixed amount per frame, so scroll speed depends on frame rate.
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + Speed);
    }
}
