// Unity engine stand-in: game objects, their components and the physics of boxes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		public List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Animation animation { get { return (Animation)GetComponent(typeof(Animation)); } }
		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers); }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
	}

	public class MonoBehaviour : Component
	{
		public static void print(object message) { Console.WriteLine(message); }
		public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Time.time + time)); }
		/// <summary>
		/// This stub resumes a coroutine once every frame and ignores what it yields, so a yielded
		/// WaitForSeconds does not delay it as it does in Unity.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { if (routine.MoveNext()) Engine.coroutines.Add(routine); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	// a box of that size around the object's position
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;

		public bool Overlaps(Vector3 center, Vector3 boxSize)
		{
			for (int i = 0; i < 3; i++)
				if (Math.Abs(center[i] - transform.position[i]) >= (boxSize[i] + size[i]) / 2 - 0.001f) return false;
			return true;
		}
	}

	public class CharacterController : Collider
	{
		public bool isGrounded;
		public Vector3 velocity;
		HashSet<Collider> inside = new HashSet<Collider>();

		public CharacterController() { size = new Vector3(1, 2, 1); }

		public void Move(Vector3 motion)
		{
			Vector3 old = transform.position, p = old + new Vector3(motion.x, 0, motion.z);
			// A blocked horizontal move is dropped whole in this stub, while Unity's
			// CharacterController slides along what it meets.
			if (Solid(p) != null) p = old;
			p.y += motion.y;
			Collider below = Solid(p);
			isGrounded = below != null && motion.y < 0;
			if (below != null) p.y = isGrounded ? below.transform.position.y + (below.size.y + size.y) / 2 : old.y;
			transform.position = p;
			velocity = (p - old) / Time.deltaTime;
			foreach (Collider t in Engine.Colliders().Where(c => c.isTrigger))
			{
				if (!t.Overlaps(p, size)) inside.Remove(t);
				else if (inside.Add(t))
				{
					Engine.Send(t.gameObject, "OnTriggerEnter", this);
					Engine.Send(gameObject, "OnTriggerEnter", t);
				}
			}
		}

		Collider Solid(Vector3 p) { return Engine.Colliders().Find(c => c != this && !c.isTrigger && c.Overlaps(p, size)); }
	}

	public static class Physics
	{
		// a ray does not meet the box it starts in
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
		{
			direction = direction / (float)Math.Sqrt(direction.sqrMagnitude);
			foreach (Collider c in Engine.Colliders())
			{
				// Triggers are skipped in this stub; Unity's Raycast hits them by default.
				if (c.isTrigger || c.Overlaps(origin, Vector3.zero)) continue;
				float near = 0, far = distance;
				for (int i = 0; i < 3; i++)
				{
					float a = (c.transform.position[i] - c.size[i] / 2 - origin[i]) / direction[i];
					float b = (c.transform.position[i] + c.size[i] / 2 - origin[i]) / direction[i];
					near = Math.Max(near, Math.Min(a, b));
					far = Math.Min(far, Math.Max(a, b));
				}
				if (near <= far) return true;
			}
			return false;
		}
	}

	public class Animation : Component
	{
		public string playing;
		public void Play(string animation) { playing = animation; }
	}

	public class AnimationClip { }

	public class AudioClip
	{
		public string name;
	}

	public class AudioSource : Component
	{
		/// <summary>
		/// Writes the clip's name to the console instead of playing a sound.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("PlayOneShot " + clip.name); }
	}
}
