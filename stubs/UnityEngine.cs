// Stand-in for the Unity engine (UnityEngine): the objects, components and services that the game's
// scripts call, keeping the Unity rules they rely on (see the README). It renders, plays and simulates
// nothing: velocity, force and torque are stored, and collisions come from the host through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Gone(Object o) => (object)o == null || o.destroyed;
		public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Gone(o);
		public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Only a GameObject can be cloned here: a Component fails the cast. Unity instead clones
		/// the component's GameObject and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate((GameObject)original, position, rotation);
		public static void Destroy(Object obj) => Engine.Destroy(obj);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, inScene = true;
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public bool activeSelf => active;
		/// <summary>
		/// Only the flag changes. Unlike Unity, no OnEnable or OnDisable message is sent.
		/// </summary>
		public void SetActive(bool value) { active = value; }
		public GameObject gameObject => this;
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();

		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

		internal Component Add(Component c)
		{
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			if (c is MonoBehaviour b && inScene) Engine.Join(b);
			return c;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component[] GetComponents(Type type) => components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();

		public void SendMessage(string methodName) => Engine.Send(this, methodName, new object[0]);
		public void SendMessage(string methodName, object value) => Engine.Send(this, methodName, new[] { value });

		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		/// <summary>
		/// Any tag string is accepted, and a tag that no object has gives an empty array (or null
		/// from FindGameObjectWithTag). Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(o => o.active && !o.destroyed && o.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Renderer renderer => gameObject.renderer;
		public AudioSource audio => gameObject.audio;
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component[] GetComponents(Type type) => gameObject.GetComponents(type);
		internal virtual Component Copy() => (Component)MemberwiseClone();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 forward => rotation * Vector3.forward;
		public void Rotate(float xAngle, float yAngle, float zAngle) { rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
	}

	/// <summary>Shares position and rotation with its Transform; stores velocity, force and torque.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity, addedForce, addedTorque;
		public bool useGravity = true, isKinematic;
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
		/// <summary>
		/// The position changes at once, unlike Unity, which moves the body at the next physics
		/// step.
		/// </summary>
		public void MovePosition(Vector3 position) { this.position = position; }
		/// <summary>
		/// Forces are only summed into addedForce and never change velocity, while Unity applies
		/// them to velocity at the next physics step.
		/// </summary>
		public void AddForce(Vector3 force) { addedForce += force; }
		public void AddTorque(Vector3 torque) { addedTorque += torque; }
	}

	public class Material
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		internal override Component Copy()
		{
			Renderer copy = (Renderer)base.Copy();
			copy.material = new Material { color = material.color };
			return copy;
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioSource : Component
	{
		public float pitch = 1;
		public int timesPlayed;
		public void Play() { timesPlayed++; }
	}

	public class Animator : Component
	{
		Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetBool(string name, bool value) { values[name] = value; }
		public void SetFloat(string name, float value) { values[name] = value; }
		public bool GetBool(string name) => values.TryGetValue(name, out object v) && (bool)v;
		public float GetFloat(string name) => values.TryGetValue(name, out object v) ? (float)v : 0;
		internal override Component Copy()
		{
			Animator copy = (Animator)base.Copy();
			copy.values = new Dictionary<string, object>(values);
			return copy;
		}
	}

	public class Collision
	{
		public readonly GameObject gameObject;
		public Collision(GameObject other) { gameObject = other; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
	}

	public class YieldInstruction { }
	public class Coroutine : YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public Coroutine StartCoroutine(IEnumerator routine) { Engine.Run(this, routine); return new Coroutine(); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Repeat(this, methodName, time, repeatRate);
		internal override Component Copy()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Copy();
			copy.started = false;
			return copy;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print(message == null ? "Null" : message.ToString());
	}

	public static class Physics
	{
		public static float minPenetrationForPenalty = 0.01f;
		internal static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			if (ignore) { ignored.Add((layer1, layer2)); ignored.Add((layer2, layer1)); }
			else { ignored.Remove((layer1, layer2)); ignored.Remove((layer2, layer1)); }
		}
		public static bool GetIgnoreLayerCollision(int layer1, int layer2) => ignored.Contains((layer1, layer2));
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public static class Application
	{
		/// <summary>The host builds the named scene at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }
	}

	public enum KeyCode
	{
		None, Space, Return, Escape, LeftShift, RightShift, UpArrow, DownArrow, RightArrow, LeftArrow,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public static class Input
	{
		static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();
		public static bool GetKey(KeyCode key) => held.ContainsKey(key);
		public static bool GetKeyDown(KeyCode key) => held.TryGetValue(key, out int frame) && frame == Time.frameCount;

		/// <summary>The host holds or lets go of a key; a new hold counts as down in the next frame.</summary>
		public static void SetKey(KeyCode key, bool down)
		{
			if (!down) held.Remove(key);
			else if (!held.ContainsKey(key)) held[key] = Time.frameCount + 1;
		}
		internal static void Clear() => held.Clear();
	}
}
