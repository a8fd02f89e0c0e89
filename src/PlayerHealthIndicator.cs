using UnityEngine;

public class PlayerHealthIndicator : MonoBehaviour
{
    private GameObject player;
    private Transform playerTransform;
    public Vector3 offsetVector;
	// Use this for initialization
	void Start ()
	{
	    
	    // Find returns null unless an active object is named "Player"; the next line then throws.
	    player = GameObject.Find("Player");
	    playerTransform = player.transform;


	}
	
	// Update is called once per frame
	void Update () {
        Vector3 healthLocation = playerTransform.position;


	    // The offset is in world space, so it ignores the player's rotation.
	    healthLocation = healthLocation + offsetVector;

	    transform.position = healthLocation;
	}
}
