// Stand-in for the engine's physics and scene components (not the engine's code): no simulation; colliders are
// plain components (contacts are sent by the host), Raycast tests a ray against the boxes of active BoxColliders.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField] private bool m_Enabled = true;
		public bool isTrigger;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Rigidbody : Component { }

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		/// <summary>The nearest box of an active, enabled BoxCollider on a layer of the mask that the ray meets.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			float best = maxDistance;
			bool found = false;
			foreach (GameObject go in EngineHost.objects)
			{
				if (go.destroyed || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Component c in go.components)
				{
					if (!(c is BoxCollider box) || !box.enabled) continue;
					float d = HitBox(box, origin, dir);
					if (d >= 0 && d <= best)
					{
						best = d;
						found = true;
						hitInfo = new RaycastHit { collider = box };
					}
				}
			}
			return found;
		}

		/// <summary>World distance along the ray (unit dir) to the box, or -1 (slab test in the box's own space).</summary>
		private static float HitBox(BoxCollider box, Vector3 origin, Vector3 dir)
		{
			Transform t = box.transform;
			Vector3 o = t.InverseTransformPoint(origin) - box.center;
			Vector3 d = t.InverseTransformPoint(origin + dir) - box.center - o; // one world unit along the ray, in box space
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { box.size.x / 2, box.size.y / 2, box.size.z / 2 };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-9f)
				{
					if (os[i] < -hs[i] || os[i] > hs[i]) return -1;
					continue;
				}
				float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			if (tmax < tmin || tmax < 0) return -1;
			return Math.Max(tmin, 0);
		}
	}

	public sealed class Camera : Behaviour
	{
		/// <summary>The first active, enabled camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineHost.objects)
					if (!go.destroyed && !go.isAsset && go.tag == "MainCamera" && go.activeInHierarchy)
					{
						Camera cam = go.GetComponent<Camera>();
						if (cam != null && cam.enabled) return cam;
					}
				return null;
			}
		}
	}

	public sealed class LineRenderer : Component
	{
		[SerializeField] private Vector3[] m_Positions = new Vector3[2];
		[SerializeField] private bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
	}
}
