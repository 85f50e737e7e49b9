// Stand-in for Unity's physics, plain: a Rigidbody falls under gravity and moves by its velocity each fixed
// step; CharacterController.Move moves its transform; Raycast finds no collider (scenes are not written);
// collisions are delivered by the host (Engine.Collide).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unity also has Acceleration and VelocityChange, which this stub lacks.
	/// </summary>
	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public bool isKinematic;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity = velocity + (mode == ForceMode.Impulse ? force : force * Time.fixedDeltaTime) / mass;
		}

		internal void Step(float dt)
		{
			if (isKinematic) return;
			velocity = velocity + Physics.gravity * dt;
			transform.position = transform.position + velocity * dt;
		}
	}

	public class CharacterController : Component
	{
		public Vector3 velocity { get; private set; }

		public void Move(Vector3 motion)
		{
			transform.position = transform.position + motion;
			velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	public class Collision
	{
		public ContactPoint[] contacts;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

		/// <summary>
		/// Only the ordered pair is stored here, while Unity's layer-collision matrix is symmetric.
		/// </summary>
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			if (ignore) ignored.Add((layer1, layer2));
			else ignored.Remove((layer1, layer2));
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
	}
}
