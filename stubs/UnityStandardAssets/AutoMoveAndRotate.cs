// Stand-in for the engine's standard assets script UnityStandardAssets.Utility.AutoMoveAndRotate
// (not its code): every frame it moves its object by moveUnitsPerSecond.value, along the object's
// own axes, times Time.deltaTime. Being a behaviour, it stops while disabled.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
	public class AutoMoveAndRotate : MonoBehaviour
	{
		public UnitsPerSecond moveUnitsPerSecond = new UnitsPerSecond();

		void Update()
		{
			Vector3 move = moveUnitsPerSecond.value * Time.deltaTime;
			transform.position += transform.right * move.x + transform.up * move.y + transform.forward * move.z;
		}

		[System.Serializable]
		public class UnitsPerSecond
		{
			public Vector3 value;
		}
	}
}
