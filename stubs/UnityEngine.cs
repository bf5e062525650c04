// A plain stand-in for the Unity engine, so that the scripts in src/ can build and run here.
// It holds only what the scripts, the example and the tests call. Engine.Frame is one frame of the engine;
// the host (the example) builds the scene and feeds Input. There are no collisions and no rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI { }

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		// Marks the object; the frame drops it from the scene at its end.
		public static void Destroy(Object o)
		{
			o.destroyed = true;
			if (o is GameObject g) g.components.ForEach(c => c.destroyed = true);
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var clone = new GameObject { tag = original.tag };
			foreach (var c in original.components.Skip(1)) // the clone keeps its own Transform
			{
				var copy = (Component)c.MemberwiseClone();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new();

		// A prefab is a template: frames do not run it and it is not in the scene. Its clones are.
		public GameObject(bool prefab = false)
		{
			AddComponent<Transform>();
			if (!prefab) Engine.scene.Add(this);
		}

		public GameObject gameObject => this;
		public Transform transform => (Transform)components[0];

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.invokes.Add(new Engine.Pending { target = this, method = methodName, due = Time.time + time, repeat = repeatRate });

		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(p => p.target == this && p.method == methodName);

		// Calls a method of this script by name, private ones too, as the engine calls Start, Update and Invokes.
		public void SendMessage(string methodName, params object[] args) =>
			GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public void Translate(Vector3 translation) => position += translation;
		public void Rotate(Vector3 eulers) => rotation.eulerAngles.z += eulers.z;
	}

	public class Rigidbody2D : Component { public Vector2 velocity; }

	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { }
	public class SpriteRenderer : Behaviour { }

	public class Animator : Behaviour
	{
		readonly Dictionary<string, float> parameters = new();
		public readonly List<string> triggers = new(); // the triggers set in the current frame

		public void SetFloat(string name, float value) => parameters[name] = value;
		public void SetInteger(string name, int value) => parameters[name] = value;
		public void SetTrigger(string name) => triggers.Add(name);
		public float GetFloat(string name) => parameters.GetValueOrDefault(name);
		public int GetInteger(string name) => (int)parameters.GetValueOrDefault(name);
	}

	// Printed as (x, y): the game is flat.
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() => $"({x:0.##}, {y:0.##})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public override string ToString() => $"({x:0.##}, {y:0.##})";
	}

	public struct Quaternion { public Vector3 eulerAngles; }

	public static class Mathf { public static float Abs(float f) => Math.Abs(f); }

	public class HideInInspector : Attribute { }

	public static class Time { public static float time, deltaTime; }

	public static class Application
	{
		public static int loadedLevel;
		public static void LoadLevel(int index) => loadedLevel = index; // records the build index
	}

	// Fed by the host before each frame.
	public static class Input
	{
		public static readonly HashSet<string> held = new();
		public static readonly Dictionary<string, float> axes = new();
		internal static HashSet<string> down = new(), last = new();

		public static bool GetButton(string buttonName) => held.Contains(buttonName);
		public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
		public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
	}

	public static class Engine
	{
		internal class Pending { public MonoBehaviour target; public string method; public float due, repeat; }
		internal static readonly List<Pending> invokes = new();
		public static readonly List<GameObject> scene = new();

		public static List<T> All<T>() where T : Component =>
			scene.SelectMany(g => g.components).OfType<T>().Where(c => !c.destroyed).ToList();

		public static void Reset()
		{
			scene.Clear(); invokes.Clear(); Input.held.Clear(); Input.axes.Clear(); Input.last.Clear();
			Time.time = 0; Application.loadedLevel = 0;
		}

		public static void Frame(float step = 0.1f)
		{
			Time.deltaTime = step;
			Time.time = (float)Math.Round(Time.time + step, 5); // kept on the steps, with no drift from float sums
			Input.down = Input.held.Except(Input.last).ToHashSet();
			Input.last = Input.held.ToHashSet();
			All<Animator>().ForEach(a => a.triggers.Clear());
			foreach (var s in All<MonoBehaviour>().Where(s => !s.started))
			{
				s.started = true;
				s.SendMessage("Start");
			}
			All<MonoBehaviour>().Where(s => s.started).ToList().ForEach(s => s.SendMessage("FixedUpdate"));
			All<MonoBehaviour>().Where(s => s.started).ToList().ForEach(s => s.SendMessage("Update"));
			foreach (var body in All<Rigidbody2D>())
				body.transform.position += new Vector3(body.velocity.x * step, body.velocity.y * step);
			// A small margin, so that float sums of delays come due in the frame they name.
			foreach (var p in invokes.Where(p => p.due <= Time.time + 1e-4f).ToList())
			{
				if (!invokes.Contains(p)) continue; // cancelled by an earlier call
				if (p.repeat > 0) p.due += p.repeat; else invokes.Remove(p);
				p.target.SendMessage(p.method);
			}
			scene.RemoveAll(g => g.destroyed);
		}
	}
}
