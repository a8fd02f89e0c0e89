/*
 * A child trigger collider that passes trigger enter, stay and exit on to the Enemy on its parent.
 * It does so only after it first touches an object tagged EnemyTriggerBox; from then on it also
 * turns to face the main camera.
 */
using UnityEngine;

public class EnemyCollider : MonoBehaviour {

	private Enemy parentScript;
	private bool isActive = false;
	private float rotationSpeed = 7;
    // Use this for initialization
    void Start () {	
		parentScript = transform.parent.gameObject.GetComponent<Enemy>();
	}
	
	// Update is called once per frame
	void Update () {		
		if (isActive) {
			Vector3 lookDirection = Camera.main.transform.position - transform.position;
			Quaternion targetRotation = Quaternion.LookRotation (lookDirection, Vector3.up);
			transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, Time.deltaTime * rotationSpeed);
		}
	}

	/// <summary>
	/// The activating contact is passed on too, because isActive is set before the check. Once set,
	/// isActive is never reset.
	/// </summary>
	void OnTriggerEnter(Collider col){
		if (col.tag == "EnemyTriggerBox") {
			if (!isActive) {
				isActive = true;
			}
		}

		if (isActive) {
			if (parentScript) {
				parentScript.TriggerEnterChild (col);
			}
		}
	}

	void OnTriggerStay(Collider col){
		if (isActive) {
			if (parentScript) {
				parentScript.TriggerStayChild (col);
			}
		}
	}

	void OnTriggerExit(Collider col){
		if (isActive) {
			if (parentScript) {
				parentScript.TriggerExitChild (col);
			}
		}
	}
}
