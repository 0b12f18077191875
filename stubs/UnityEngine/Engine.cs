// Unity engine stand-in: the loaded level's objects and the frame loop that the engine runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static Action<int> build;
		public static List<GameObject> objects = new List<GameObject>();
		public static int frameCount;
		internal static int nextLevel = -1;
		internal static List<(MonoBehaviour behaviour, string name, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static List<IEnumerator> coroutines = new List<IEnumerator>();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

		public static void Load(int level)
		{
			objects.Clear();
			invokes.Clear();
			coroutines.Clear();
			started.Clear();
			nextLevel = -1;
			build(level);
			foreach (MonoBehaviour b in Behaviours()) Send(b, "Awake");
		}

		public static void Frame()
		{
			frameCount++;
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			// a level is dropped or built only at the end of a frame
			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour b in behaviours) if (started.Add(b)) Send(b, "Start");
			foreach (MonoBehaviour b in behaviours) Send(b, "Update");
			foreach (MonoBehaviour b in behaviours) Send(b, "LateUpdate");
			GUI.drawn.Clear();
			foreach (MonoBehaviour b in behaviours) Send(b, "OnGUI");
			foreach (var i in invokes.Where(i => i.time <= Time.time).ToList())
			{
				invokes.Remove(i);
				Send(i.behaviour, i.name);
			}
			foreach (IEnumerator c in coroutines.ToList()) if (!c.MoveNext()) coroutines.Remove(c);
			Input.down.Clear();
			GUI.click = null;
			if (nextLevel >= 0) Load(nextLevel);
		}

		internal static List<Collider> Colliders() { return objects.SelectMany(o => o.components).OfType<Collider>().ToList(); }

		static List<MonoBehaviour> Behaviours() { return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList(); }

		// calls the method of that name, public or private, on the behaviour, or on each behaviour of the object
		internal static void Send(MonoBehaviour b, string name, params object[] args)
		{
			b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
		}

		internal static void Send(GameObject o, string name, params object[] args)
		{
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList()) Send(b, name, args);
		}
	}
}
