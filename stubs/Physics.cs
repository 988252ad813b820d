// Stand-in for the Unity engine's physics (UnityEngine), plain: boxes that stay aligned with the
// axes, rays that hit the nearest solid box or other ship, and a character controller that
// stands on boxes and sends the trigger and contact messages that the game's scripts answer.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// Every collider is an axis-aligned box from min to max.
	public abstract class Collider : Component
	{
		internal abstract Vector3 min { get; }

		internal abstract Vector3 max { get; }

		internal bool Contains(Vector3 p)
		{
			Vector3 lo = min, hi = max;
			return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y && p.z >= lo.z && p.z <= hi.z;
		}

		// Where a ray from outside the box enters it, and the face it enters by.
		internal bool Cast(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal)
		{
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
			Vector3 low = min, high = max;
			float[] lo = { low.x, low.y, low.z }, hi = { high.x, high.y, high.z };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			normal = new Vector3(0, 0, 0);
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) { distance = 0; return false; }
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				if (Math.Min(t1, t2) > near)
				{
					near = Math.Min(t1, t2);
					float[] n = new float[3];
					n[i] = d[i] > 0 ? -1 : 1;
					normal = new Vector3(n[0], n[1], n[2]);
				}
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near >= 0 && near <= far;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;

		internal override Vector3 min { get { return transform.position + center - size / 2; } }

		internal override Vector3 max { get { return transform.position + center + size / 2; } }
	}

	public static class Physics
	{
		internal static IEnumerable<BoxCollider> Boxes() { return Object.FindObjectsOfType<BoxCollider>(); }

		// Triggers are passed over, as with Queries Hit Triggers turned off, and so is a collider that
		// the ray starts inside, such as the casting ship's own controller.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			bool hit = false;
			IEnumerable<Collider> solids = Boxes().Where(b => !b.isTrigger).Concat<Collider>(Object.FindObjectsOfType<CharacterController>());
			foreach (Collider solid in solids.Where(c => !c.Contains(origin)))
			{
				float distance;
				Vector3 normal;
				if (solid.Cast(origin, direction, out distance, out normal) && distance <= maxDistance && (!hit || distance < hitInfo.distance))
				{
					hit = true;
					hitInfo = new RaycastHit { point = origin + direction * distance, normal = normal, distance = distance, collider = solid };
				}
			}
			return hit;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
		}
	}

	public class ControllerColliderHit
	{
		public Collider collider;
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public bool isGrounded;
		readonly HashSet<BoxCollider> inside = new HashSet<BoxCollider>();

		// An upright box of its radius, two high, standing on its position.
		internal override Vector3 min { get { return transform.position - new Vector3(radius, 0, radius); } }

		internal override Vector3 max { get { return transform.position + new Vector3(radius, 2, radius); } }

		// Moves the transform; it lands on the top of a solid box, enters trigger boxes on its way,
		// and touches other controllers within both radii.
		public void Move(Vector3 motion)
		{
			Vector3 from = transform.position, to = from + motion;
			isGrounded = false;
			foreach (BoxCollider box in Physics.Boxes().Where(b => b.gameObject != gameObject).ToList())
			{
				Vector3 lo = box.min, hi = box.max;
				if (box.isTrigger)
				{
					float distance;
					Vector3 normal;
					bool crossed = box.Contains(to) || box.Contains(from) || (box.Cast(from, motion.normalized, out distance, out normal) && distance <= motion.magnitude);
					if (crossed && inside.Add(box))
						SendMessage("OnTriggerEnter", box, SendMessageOptions.DontRequireReceiver);
					if (!crossed)
						inside.Remove(box);
				}
				else if (to.x >= lo.x && to.x <= hi.x && to.z >= lo.z && to.z <= hi.z && from.y >= hi.y - 0.05f && to.y <= hi.y + 0.05f)
				{
					to.y = Math.Max(to.y, hi.y);
					isGrounded = true;
				}
			}
			transform.position = to;
			foreach (CharacterController other in Object.FindObjectsOfType<CharacterController>())
				if (other != this && (other.transform.position - to).magnitude < radius + other.radius)
					SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = other }, SendMessageOptions.DontRequireReceiver);
		}
	}
}
