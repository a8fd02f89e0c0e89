// Stand-in for the waypoint follower UnityStandardAssets.Utility.WaypointProgressCustomTracker
// (not its code): every frame it moves its object towards the current waypoint at `speed` units
// per second and goes on to the next one on arrival; after the last one it stays there.
// Being a behaviour, it stops while disabled.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
	public class WaypointProgressCustomTracker : MonoBehaviour
	{
		public List<Transform> waypoints = new List<Transform>();
		public float speed = 10f;

		private int current;

		void Update()
		{
			if (waypoints == null || current >= waypoints.Count)
			{
				return;
			}

			Vector3 toTarget = waypoints[current].position - transform.position;
			float step = speed * Time.deltaTime;
			if (toTarget.magnitude <= step)
			{
				transform.position = waypoints[current].position;
				current++;
			}
			else
			{
				transform.position += toTarget.normalized * step;
			}
		}
	}
}
