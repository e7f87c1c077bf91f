// Stand-in for the Unity engine's player loop (UnityEngine): the scene, the frame order, coroutines,
// InvokeRepeating, SendMessage, delayed Destroy and level loads, as the README lists them. The host
// builds scenes with it, runs frames, and hands it collisions; the game's scripts never call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine { public MonoBehaviour owner; public IEnumerator steps; public double due; public bool done; }
		class Repeating { public MonoBehaviour owner; public string method; public double due; public float rate; }

		public static readonly List<GameObject> scene = new List<GameObject>();
		/// <summary>Every line printed since the last Reset: Debug.Log messages and script errors.</summary>
		public static readonly List<string> log = new List<string>();
		public static Action<string> output = Console.WriteLine;
		/// <summary>Called with the scene name that Application.LoadLevel asked for.</summary>
		public static Action<string> loadLevel;
		internal static string levelToLoad;

		static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>(), live = new List<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Repeating> repeating = new List<Repeating>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly HashSet<Type> refused = new HashSet<Type>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		/// <summary>
		/// Time here is frame count at a fixed 60 frames a second, unlike Unity, where time follows
		/// the real frame time. A WaitForSeconds(1) yielded at frame f comes due at frame f + 60.
		/// </summary>
		static double Now => Time.frameCount / 60.0;

		public static void Reset()
		{
			scene.Clear(); log.Clear(); pending.Clear(); live.Clear(); routines.Clear(); repeating.Clear(); doomed.Clear(); refused.Clear();
			Time.frameCount = 0;
			levelToLoad = null;
			Input.Clear();
			OuyaSDK.OuyaInput.Clear();
			// Random is reseeded with 1 on every Reset, so each run draws the same numbers. Unity
			// instead seeds it differently at each launch.
			Random.source = new System.Random(1);
			Physics.ignored.Clear();
			Physics.minPenetrationForPenalty = 0.01f;
			RenderSettings.skybox = null;
		}

		/// <summary>A host asset: outside the scene, never updated, found by no tag; its clones are in the scene.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject prefab = new GameObject(name);
			scene.Remove(prefab);
			prefab.inScene = false;
			return prefab;
		}

		/// <summary>The active scene object with this tag, else with this name.</summary>
		public static GameObject Find(string tagOrName) =>
			GameObject.FindGameObjectWithTag(tagOrName) ?? scene.FirstOrDefault(o => o.active && !o.destroyed && o.name == tagOrName);

		public static void Print(string line)
		{
			log.Add(line);
			output?.Invoke(line);
		}

		static void Error(string message) => Print("Error: " + message);

		internal static void Join(MonoBehaviour behaviour)
		{
			pending.Add(behaviour);
			MethodInfo main = Method(behaviour.GetType(), "Main", 0);
			if (main != null) Call(behaviour, main, new object[0]);
		}

		internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, active = original.active };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.ToArray())
				if (!(c is Transform) && !c.destroyed) copy.Add(c.Copy());
			return copy;
		}

		internal static void Destroy(Object obj)
		{
			if (obj && !doomed.Contains(obj)) doomed.Add(obj);
		}

		static MethodInfo Method(Type type, string name, int parameters)
		{
			if (!methods.TryGetValue((type, name, parameters), out MethodInfo found))
			{
				for (Type t = type; t != null && found == null; t = t.BaseType)
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
				methods[(type, name, parameters)] = found;
			}
			return found;
		}

		/// <summary>Calls a script method; an IEnumerator result runs as a coroutine, an exception is logged.</summary>
		static void Call(MonoBehaviour behaviour, MethodInfo method, object[] args)
		{
			try
			{
				if (method.Invoke(behaviour, args) is IEnumerator steps) Run(behaviour, steps);
			}
			catch (TargetInvocationException e)
			{
				Error(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + behaviour.GetType().Name + "." + method.Name + ")");
			}
		}

		static void Message(MonoBehaviour behaviour, string name, params object[] args)
		{
			MethodInfo method = Method(behaviour.GetType(), name, args.Length);
			if (method == null) return;
			if ((name == "Update" || name == "FixedUpdate") && typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
			{
				if (refused.Add(behaviour.GetType())) Error("Script error (" + behaviour.GetType().Name + "): " + name + "() can not be a coroutine.");
				return;
			}
			Call(behaviour, method, args);
		}

		internal static void Send(GameObject target, string name, object[] args)
		{
			bool received = false;
			foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToArray())
			{
				MethodInfo method = Method(b.GetType(), name, args.Length) ?? (args.Length > 0 ? Method(b.GetType(), name, 0) : null);
				if (method == null) continue;
				received = true;
				Call(b, method, method.GetParameters().Length == 0 ? new object[0] : args);
			}
			if (!received) Error("SendMessage " + name + " has no receiver!");
		}

		internal static void Run(MonoBehaviour owner, IEnumerator steps)
		{
			Routine routine = new Routine { owner = owner, steps = steps };
			Step(routine);
			if (!routine.done) routines.Add(routine);
		}

		static void Step(Routine routine)
		{
			try
			{
				if (!routine.steps.MoveNext()) { routine.done = true; return; }
			}
			catch (Exception e)
			{
				routine.done = true;
				Error(e.GetType().Name + ": " + e.Message + " (" + routine.owner.GetType().Name + " coroutine)");
				return;
			}
			routine.due = Now + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0.5 / 60);
		}

		internal static void Repeat(MonoBehaviour owner, string method, float time, float rate) =>
			repeating.Add(new Repeating { owner = owner, method = method, due = Now + time, rate = rate });

		// A destroyed object's components are destroyed with it.
		static bool Alive(MonoBehaviour b) => !b.destroyed && b.gameObject.active && b.enabled;
		static bool Due(double due) => Now >= due - 1e-6;

		/// <summary>Both objects' behaviours get OnCollisionEnter (or OnCollisionExit) with the other.</summary>
		public static void Collide(GameObject a, GameObject b, bool enter)
		{
			string name = enter ? "OnCollisionEnter" : "OnCollisionExit";
			foreach (MonoBehaviour m in a.components.OfType<MonoBehaviour>().Where(Alive).ToArray()) Message(m, name, new Collision(b));
			foreach (MonoBehaviour m in b.components.OfType<MonoBehaviour>().Where(Alive).ToArray()) Message(m, name, new Collision(a));
		}

		/// <summary>One frame of 1/60 s: Start, FixedUpdate, Update, coroutines, InvokeRepeating, destroys, level load.</summary>
		public static void Frame()
		{
			Time.frameCount++;
			MonoBehaviour[] starting = pending.ToArray();
			pending.Clear();
			foreach (MonoBehaviour b in starting)
			{
				if (b.destroyed) continue;
				if (!Alive(b)) { pending.Add(b); continue; }
				b.started = true;
				live.Add(b);
				Message(b, "Start");
			}
			// FixedUpdate runs exactly once per frame here. In Unity it runs once for each fixed
			// step that has passed, which can be zero or several times in one frame.
			foreach (MonoBehaviour b in live.ToArray()) if (Alive(b)) Message(b, "FixedUpdate");
			foreach (MonoBehaviour b in live.ToArray()) if (Alive(b)) Message(b, "Update");
			foreach (Routine r in routines.ToArray())
				if (!r.done && !r.owner.destroyed && Due(r.due)) Step(r);
			foreach (Repeating r in repeating.ToArray())
				if (!r.owner.destroyed && Due(r.due))
				{
					r.due += r.rate;
					Message(r.owner, r.method);
				}
			foreach (Object o in doomed.ToArray()) Remove(o);
			doomed.Clear();
			routines.RemoveAll(r => r.done || r.owner.destroyed);
			repeating.RemoveAll(r => r.owner.destroyed);
			live.RemoveAll(b => b.destroyed);
			if (levelToLoad != null)
			{
				string level = levelToLoad;
				levelToLoad = null;
				foreach (GameObject o in scene.ToArray()) Remove(o);
				live.Clear(); pending.Clear(); routines.Clear(); repeating.Clear();
				loadLevel?.Invoke(level);
			}
		}

		static void Remove(Object o)
		{
			o.destroyed = true;
			if (o is GameObject go)
			{
				scene.Remove(go);
				foreach (Component c in go.components) c.destroyed = true;
			}
			else if (o is Component c) c.gameObject.components.Remove(c);
		}
	}
}
