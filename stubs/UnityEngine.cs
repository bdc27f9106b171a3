// A plain stand-in for the Unity engine, which can't run here: only the members that src/ and
// example/ call. Engine is the host's side: the scene, its prefabs and one frame at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> scene = new();
		internal static List<(MonoBehaviour m, string n, float t)> invokes = new();
		internal static float now;
		internal static List<GameObject> Live() => scene.FindAll(g => g.activeInHierarchy);
		public static void Clear() { scene.Clear(); invokes.Clear(); }
		// For Destroy, and for the host to keep a prefab out.
		public static void Remove(GameObject g) { scene.Remove(g); foreach (var c in g.transform.children) Remove(c.gameObject); }
		public static void Frame(float dt) {
			Time.deltaTime = dt;
			var s = Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (var m in s) if (!m.started) { m.started = true; m.Call("Start"); }
			foreach (var m in s) if (scene.Contains(m.gameObject) && m.gameObject.components.Contains(m)) m.Call("Update");
			now += dt;
			foreach (var i in invokes.Where(i => i.t <= now).ToList()) { invokes.Remove(i); i.m.Call(i.n); }
			foreach (var r in Live().SelectMany(g => g.components.OfType<Rigidbody>())) r.Step(dt);
		}
	}

	public class Object {
		internal const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		/// <summary>
		/// Removal is immediate in this stub, so the object is gone from lookups at once, unlike
		/// Unity, which destroys objects at the end of the frame.
		/// </summary>
		public static void Destroy(Object o) {
			if (o is GameObject g) Engine.Remove(g); else if (o is Component c) c.gameObject.components.Remove(c);
		}
		// Fields that pointed inside the original point at the copies.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			var map = new Dictionary<object, object>();
			var t = Copy((original as Component)?.gameObject ?? original as GameObject, map).transform;
			t.position = position;
			t.rotation = rotation;
			foreach (var n in map.Values.OfType<Component>())
				foreach (var f in n.GetType().GetFields(All))
					if (f.GetValue(n) is object v && map.TryGetValue(v, out var r)) f.SetValue(n, r);
			return (T)map[original];
		}
		static GameObject Copy(GameObject g, Dictionary<object, object> map) {
			// The copy keeps the original's name here, while Unity appends "(Clone)"; the host's
			// lookups by the name "section" count on that.
			var c = new GameObject(g.name) { tag = g.tag };
			c.SetActive(g.activeSelf);
			map[g] = c;
			map[g.transform] = c.transform;
			c.transform.position = g.transform.position;
			c.transform.rotation = g.transform.rotation;
			foreach (var k in g.components) c.components.Add((Component)(map[k] = k.MemberwiseClone()));
			foreach (var t in g.transform.children) Copy(t.gameObject, map).transform.parent = c.transform;
			return c;
		}
	}

	public class GameObject : Object {
		public string name, tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new();
		public GameObject(string name) { this.name = name; transform = new() { gameObject = this }; Engine.scene.Add(this); }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only the flag changes in this stub; Unity also calls OnEnable or OnDisable on the
		/// object's scripts.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public static GameObject Find(string name) => Engine.Live().Find(g => g.name == name);
		/// <summary>
		/// Any string is accepted here; Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Engine.Live().Find(g => g.tag == tag);
		/// <summary>
		/// A message no script handles is ignored silently here, while Unity by default logs an
		/// error for a missing receiver.
		/// </summary>
		public void SendMessage(string name, object value) { foreach (var m in components.OfType<MonoBehaviour>().ToList()) m.Call(name, value); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component {
		internal bool started;
		internal void Call(string name, params object[] a) => GetType().GetMethod(name, All)?.Invoke(this, a);
		public void Invoke(string name, float time) => Engine.invokes.Add((this, name, Engine.now + time));
		public void CancelInvoke(string name) => Engine.invokes.RemoveAll(i => i.m == this && i.n == name);
	}

	public class Transform : Component {
		/// <summary>
		/// A plain world position in this stub: moving a parent doesn't move its children, unlike
		/// Unity.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		Transform p;
		internal List<Transform> children = new();
		public Transform parent { get => p; set { p?.children.Remove(this); p = value; p?.children.Add(this); } }
		public Transform GetChild(int i) => children[i];
		public Vector3 forward => rotation * Vector3.forward;
		public void LookAt(Transform target) {
			var d = target.position - position;
			rotation = Quaternion.Euler(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * Quaternion.Deg, MathF.Atan2(d.x, d.z) * Quaternion.Deg, 0);
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new(0, 0, 1);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion {
		public float x, y, z, w;
		internal const float Deg = 57.29578f;
		N.Quaternion n => new(x, y, z, w);
		static Quaternion Of(N.Quaternion q) => new() { x = q.X, y = q.Y, z = q.Z, w = q.W };
		public static Quaternion identity => new() { w = 1 };
		public static Quaternion Euler(float x, float y, float z) => Of(N.Quaternion.CreateFromYawPitchRoll(y / Deg, x / Deg, z / Deg));
		public static Quaternion operator *(Quaternion a, Quaternion b) => Of(a.n * b.n);
		public static Vector3 operator *(Quaternion q, Vector3 v) { var r = N.Vector3.Transform(new(v.x, v.y, v.z), q.n); return new(r.X, r.Y, r.Z); }
	}

	public enum ForceMode { Impulse }

	// No gravity or collisions: the host delivers contacts. Drag takes the speed in a second.
	public class Rigidbody : Component {
		public Vector3 velocity;
		bool sleeping;
		public void AddForce(Vector3 force, ForceMode mode) { velocity += force; sleeping = false; }
		public bool IsSleeping() => sleeping;
		internal void Step(float dt) {
			if (sleeping) return;
			transform.position += velocity * dt;
			velocity = velocity * (1 - dt);
			if (sleeping = velocity.magnitude < .5f) velocity = new();
		}
	}

	public class Collider : Component { }
	public class SphereCollider : Collider {
		PhysicMaterial m;
		public PhysicMaterial material => m ??= new();
	}
	public class PhysicMaterial { public float bounciness; }
	public class Collision { }
	public class Animator : Component { public bool enabled = true; }
	public class Animation : Component { public string playing; public void Play(string name) { playing = name; } }
	public class TextMesh : Component { public string text; }
	public static class Time { public static float deltaTime; }
	public static class Mathf { public static int RoundToInt(float f) => (int)MathF.Round(f); }
	public static class Debug { public static void Log(object message) { Console.Error.WriteLine(message); } }

	public static class PlayerPrefs {
		static Dictionary<string, float> saved = new();
		public static int GetInt(string key) => (int)GetFloat(key);
		public static float GetFloat(string key) => saved.GetValueOrDefault(key);
		public static void SetInt(string key, int value) { saved[key] = value; }
		public static void SetFloat(string key, float value) { saved[key] = value; }
		public static void DeleteAll() { saved.Clear(); }
	}
}

namespace UnityEngine.UI {
	public class Image : Component { public float fillAmount; }
	public class Text : Component { public string text; }
	public class Scrollbar : Component { public float value; }
}
