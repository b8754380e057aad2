// Stand-in for the engine's physics, kept plain: box colliders and triggers, wheels that roll a
// body along its forward and turn it with their steer angle, and ray/line casts against boxes.
// No gravity and no collisions beyond trigger messages.
using System;
using System.Collections.Generic;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public sealed class Rigidbody : Component
	{
		/// <summary>
		/// Writing velocity moves nothing in this stub, unlike Unity; only wheel driving sets it,
		/// after the body has moved.
		/// </summary>
		public Vector3 velocity;
		public Vector3 centerOfMass;
		public bool isKinematic;
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		internal Vector3 HalfExtents { get { return Vector3.Scale(size * 0.5f, transform.LossyScale); } }

		/// <summary>Axis-aligned world bounds of the turned box.</summary>
		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 c = WorldCenter, h = HalfExtents;
			Quaternion r = transform.rotation;
			Vector3 ax = r * new Vector3(h.x, 0, 0), ay = r * new Vector3(0, h.y, 0), az = r * new Vector3(0, 0, h.z);
			Vector3 e = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
			min = c - e;
			max = c + e;
		}
	}

	public struct WheelHit
	{
		public Vector3 point;
	}

	public sealed class WheelCollider : Collider
	{
		public float radius = 0.4f;
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		public float rpm { get; internal set; }

		/// <summary>Always on the ground, right below the wheel.</summary>
		public bool GetGroundHit(out WheelHit hit)
		{
			// This always returns true, unlike Unity, which returns false while the wheel is off
			// the ground.
			hit = new WheelHit { point = transform.position - transform.up * radius };
			return true;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		/// <summary>Wheel rpm gained per second for each unit of motor torque, and lost per unit of brake torque.</summary>
		public const float TorqueToRpm = 20f;
		static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		internal static void Reset() { touching.Clear(); }

		static List<T> Active<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject go in Engine.Objects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
					{
						T t = c as T;
						if (t != null && !c.destroyed && (!(c is Collider) || ((Collider)c).enabled)) list.Add(t);
					}
			return list;
		}

		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Active<Rigidbody>())
				if (!body.isKinematic) Drive(body, dt);
			Triggers();
		}

		/// <summary>
		/// All wheels of a body roll together: each gains rpm from its motor torque and loses it to its
		/// brake torque, then the body moves by their mean surface speed and turns with the steer angle.
		/// </summary>
		static void Drive(Rigidbody body, float dt)
		{
			List<WheelCollider> wheels = new List<WheelCollider>();
			foreach (WheelCollider w in body.gameObject.GetComponentsInChildren<WheelCollider>())
				if (w.enabled && w.attachedRigidbody == body) wheels.Add(w);
			if (wheels.Count == 0) return;
			float speed = 0, steer = 0, front = float.MinValue, back = float.MaxValue;
			int steering = 0;
			foreach (WheelCollider w in wheels)
			{
				float rpm = w.rpm + w.motorTorque * TorqueToRpm * dt;
				float brake = Math.Abs(w.brakeTorque) * TorqueToRpm * dt;
				rpm = Math.Abs(rpm) <= brake ? 0 : rpm - Math.Sign(rpm) * brake;
				speed += rpm * 2 * Mathf.PI * w.radius / 60f;
				if (w.steerAngle != 0) { steer += w.steerAngle; steering++; }
				float z = body.transform.InverseTransformPoint(w.transform.position).z;
				front = Math.Max(front, z);
				back = Math.Min(back, z);
			}
			speed /= wheels.Count;
			foreach (WheelCollider w in wheels) w.rpm = speed * 60f / (2 * Mathf.PI * w.radius);
			float wheelBase = Math.Max(front - back, 1f);
			float yawRate = steering == 0 ? 0 : speed / wheelBase * (float)Math.Tan(steer / steering * Mathf.Deg2Rad) * Mathf.Rad2Deg;
			Transform t = body.transform;
			t.position = t.position + t.forward * speed * dt;
			t.Rotate(new Vector3(0, yawRate * dt, 0), Space.World);
			body.velocity = t.forward * speed;
		}

		/// <summary>Overlaps between a body's colliders and triggers send OnTriggerEnter/Exit to both sides.</summary>
		static void Triggers()
		{
			List<BoxCollider> boxes = Active<BoxCollider>();
			int n = boxes.Count;
			Rigidbody[] bodies = new Rigidbody[n];
			Vector3[] mins = new Vector3[n], maxs = new Vector3[n];
			for (int i = 0; i < n; i++)
			{
				bodies[i] = boxes[i].attachedRigidbody;
				boxes[i].Bounds(out mins[i], out maxs[i]);
			}
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			List<Tuple<Collider, Collider>> entered = new List<Tuple<Collider, Collider>>();
			for (int i = 0; i < n; i++)
				for (int j = i + 1; j < n; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					// Two solid boxes pass through each other in this stub, unlike Unity, which
					// keeps them apart and sends OnCollisionEnter and OnCollisionExit.
					if (!a.isTrigger && !b.isTrigger) continue;
					Rigidbody ra = bodies[i], rb = bodies[j];
					if ((ReferenceEquals(ra, null) && ReferenceEquals(rb, null)) || ReferenceEquals(ra, rb)) continue;
					Vector3 amin = mins[i], amax = maxs[i], bmin = mins[j], bmax = maxs[j];
					if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
					Tuple<Collider, Collider> pair = Tuple.Create<Collider, Collider>(a, b);
					now.Add(pair);
					if (!touching.Contains(pair)) entered.Add(pair);
				}
			List<Tuple<Collider, Collider>> left = new List<Tuple<Collider, Collider>>();
			foreach (Tuple<Collider, Collider> pair in touching)
				if (!now.Contains(pair) && !pair.Item1.destroyed && !pair.Item2.destroyed
					&& pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy) left.Add(pair);
			touching.Clear();
			touching.UnionWith(now);
			// Only Enter and Exit are sent; Unity also sends OnTriggerStay on every physics step
			// while a pair overlaps, which this stub never does.
			foreach (Tuple<Collider, Collider> pair in entered) Tell(pair, "OnTriggerEnter");
			foreach (Tuple<Collider, Collider> pair in left) Tell(pair, "OnTriggerExit");
		}

		static void Tell(Tuple<Collider, Collider> pair, string message)
		{
			TellSide(pair.Item1, pair.Item2, message);
			TellSide(pair.Item2, pair.Item1, message);
		}

		static void TellSide(Collider self, Collider other, string message)
		{
			if (self.destroyed || other.destroyed) return;
			Engine.SendToObject(self.gameObject, message, other);
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) Engine.SendToObject(body.gameObject, message, other);
		}

		/// <summary>Nearest box hit along the ray; boxes holding the origin are not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			Vector3 dir = direction.normalized;
			float best = maxDistance;
			bool found = false;
			// Layers are not checked in this stub, unlike Unity, whose default mask skips the
			// Ignore Raycast layer; only box colliders can be hit.
			foreach (BoxCollider box in Active<BoxCollider>())
			{
				Quaternion inv = Quaternion.Inverse(box.transform.rotation);
				Vector3 o = inv * (origin - box.WorldCenter), d = inv * dir, h = box.HalfExtents;
				if (Math.Abs(o.x) <= h.x && Math.Abs(o.y) <= h.y && Math.Abs(o.z) <= h.z) continue;
				float near = 0, far = best;
				if (!Slab(o.x, d.x, h.x, ref near, ref far) || !Slab(o.y, d.y, h.y, ref near, ref far) || !Slab(o.z, d.z, h.z, ref near, ref far)) continue;
				best = near;
				found = true;
				hit = new RaycastHit { point = origin + dir * near, distance = near, collider = box };
			}
			return found;
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit)
		{
			return Raycast(start, end - start, out hit, (end - start).magnitude);
		}

		static bool Slab(float o, float d, float h, ref float near, ref float far)
		{
			if (Math.Abs(d) < 1e-8f) return Math.Abs(o) <= h;
			float t1 = (-h - o) / d, t2 = (h - o) / d;
			if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
			near = Math.Max(near, t1);
			far = Math.Min(far, t2);
			return near <= far;
		}
	}
}
