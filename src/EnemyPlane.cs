/*
 * An Enemy whose movement comes from either AutoMoveAndRotate or a waypoint tracker, chosen by
 * Enemytransition. It switches that component off while the game is paused.
 */
using UnityEngine;
using UnityStandardAssets.Utility;

public class EnemyPlane : Enemy {
	
	[SerializeField]
	private AutoMoveAndRotate autoMoveRef;
	[SerializeField]
	private WaypointProgressCustomTracker customTrackerRef;
	public override void Start ()
	{
		base.Start ();
	}

	/// <summary>
	/// Looks up the component only while the reference is null. For AUTOMATIC, the forward speed is
	/// set to Speed only on the frame the component is first found.
	/// </summary>
	void Update(){
		switch(Enemytransition) {
		case EEnemyTransition.AUTOMATIC:
			if (autoMoveRef == null) {
				autoMoveRef = GetComponent<AutoMoveAndRotate> ();
				if (autoMoveRef) {
					autoMoveRef.moveUnitsPerSecond.value.z = Speed;
				}
			}
			break;
	     
		case EEnemyTransition.MANUAL:
			if (customTrackerRef == null) {
				customTrackerRef = GetComponent<WaypointProgressCustomTracker> ();
			}
			break;
		} 
	}

	public override void OnGamePaused (params object[] args)
	{
		base.OnGamePaused (args);
		if (autoMoveRef) {
			autoMoveRef.enabled = false;
		}
		if (customTrackerRef) {
			customTrackerRef.enabled = false;
		}
	}

	public override void OnGameUnPaused (params object[] args)
	{
		base.OnGameUnPaused (args);
		if (autoMoveRef) {
			autoMoveRef.enabled = true;
		}
		if (customTrackerRef) {
			customTrackerRef.enabled = true;
		}
	}
}
