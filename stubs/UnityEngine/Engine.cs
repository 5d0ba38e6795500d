// Stand-in for the Unity engine: the host's side. It keeps the scene list with the host's
// builders, the live objects, prefabs and coroutines, and runs a frame in Unity's order: Start,
// Update, coroutines, physics and triggers, OnGUI, the frame's Destroy calls, then a requested
// scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Scene
		{
			public string name;
			public Action build;
		}

		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wakeTime;
			public int wakeFrame;
		}

		internal static readonly List<Scene> scenes = new List<Scene>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> toDestroy = new List<GameObject>();
		private static readonly List<Routine> routines = new List<Routine>();
		private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		// What the latest frame drew, and what was heard since the player last printed.
		public static readonly List<string> drawn = new List<string>();
		internal static readonly List<string> heard = new List<string>();
		internal static int frameCount { get; private set; }
		public static bool quit;
		internal static bool loadedLastFrame { get; private set; }
		internal static Vector2? click;
		internal static string levelToLoad;

		public static void AddScene(string name, Action build) { scenes.Add(new Scene { name = name, build = build }); }

		// A prefab: a GameObject kept out of the running scene, for Instantiate to copy.
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.SetScene(false);
			return go;
		}

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) Kill(go);
			scenes.Clear(); toDestroy.Clear(); routines.Clear(); drawn.Clear(); heard.Clear();
			frameCount = 0; quit = false; click = null; levelToLoad = null; loadedLastFrame = false;
			Application.loadedLevel = -1; Application.loadedLevelName = "";
			Input.Reset();
			Physics.Reset();
		}

		// Destroys every object not kept by DontDestroyOnLoad and runs the scene's builder.
		public static void Load(string name)
		{
			int index = scenes.FindIndex(s => s.name == name);
			foreach (GameObject go in objects.ToArray()) if (!go.transform.root.gameObject.keep) Kill(go);
			Application.loadedLevel = index;
			Application.loadedLevelName = name;
			scenes[index].build();
		}

		internal static void Frame()
		{
			frameCount++;
			drawn.Clear();
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour b in Behaviours())
					if (!b.started) { b.started = any = true; Send(b, "Start"); }
			}
			foreach (MonoBehaviour b in Behaviours()) if (b.started) Send(b, "Update");
			foreach (Routine r in routines.ToArray())
				if (r.owner.destroyed) routines.Remove(r);
				else if (Time.time >= r.wakeTime && frameCount >= r.wakeFrame) Step(r);
			Physics.Step();
			foreach (MonoBehaviour b in Behaviours()) if (b.started) Send(b, "OnGUI");
			click = null;
			foreach (GameObject go in toDestroy.ToArray()) Kill(go);
			toDestroy.Clear();
			Input.EndFrame();
			loadedLastFrame = levelToLoad != null;
			if (levelToLoad != null)
			{
				string name = levelToLoad;
				levelToLoad = null;
				Load(name);
			}
		}

		internal static void Draw(string line) { drawn.Add(line); }

		private static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour b && !b.destroyed) list.Add(b);
			return list;
		}

		private static void Kill(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform) Kill(child.gameObject);
			go.transform.parent = null;
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			objects.Remove(go);
		}

		// Calls a message method that the component's class or a base class declares, public or
		// not, taking as many arguments as are given.
		internal static void Send(Component c, string method, params object[] args)
		{
			Type type = c.GetType();
			if (!methods.TryGetValue((type, method, args.Length), out MethodInfo m))
			{
				for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (candidate.Name == method && candidate.GetParameters().Length == args.Length) m = candidate;
				methods[(type, method, args.Length)] = m;
			}
			if (m == null) return;
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		// Runs to the next yield: WaitForSeconds waits on game time, anything else a frame.
		private static void Step(Routine r)
		{
			if (!r.body.MoveNext()) { routines.Remove(r); return; }
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.wakeTime = wait == null ? 0f : Time.time + wait.seconds;
			r.wakeFrame = frameCount + 1;
		}

		// Copies the object and its children into the scene with their components' public fields;
		// references into the original hierarchy point at the copy's parts.
		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from && !(from is Transform))
					foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
						f.SetValue(pair.Value, Remap(f.GetValue(from), map));
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Object o in map.Keys) if (map[o] is MonoBehaviour b) Send(b, "Awake");
			return copy;
		}

		private static GameObject CopyTree(GameObject from, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(from.name) { tag = from.tag };
			go.transform.parent = parent;
			go.transform.localPosition = from.transform.localPosition;
			go.transform.localRotation = from.transform.localRotation;
			go.transform.localScale = from.transform.localScale;
			map[from] = go;
			map[from.transform] = go.transform;
			foreach (Component c in from.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in from.transform) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		private static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object to)) return to;
			if (value is Object[] array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array[i], map), i);
				return copy;
			}
			return value;
		}
	}
}
