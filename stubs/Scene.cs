// Stand-in for the game engine's scene objects (UnityEngine): objects, components, transforms and
// the frame loop. Not the engine; it holds only what the scripts and the host call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		internal virtual bool Dead => destroyed;

		static bool IsNull(Object o) => o is null || o.Dead;

		public static implicit operator bool(Object o) => !IsNull(o);

		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);

		public static bool operator !=(Object a, Object b) => !(a == b);

		public override bool Equals(object o) => o is Object b ? this == b : base.Equals(o);

		public override int GetHashCode() => base.GetHashCode();

		/// <summary>Clones a GameObject with copies of its components; each copy gets Awake.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			foreach (var c in source.components.Where(c => !(c is Transform)))
			{
				var k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				copy.components.Add(k);
				Engine.Call(k, "Awake");
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy(Object o)
		{
			o.destroyed = true;
			if (o is GameObject g)
				Engine.objects.Remove(g);
			else if (o is Component c)
				c.gameObject.components.Remove(c);
		}

		public static void DestroyImmediate(Object o) => Destroy(o);
	}

	public class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal readonly List<Component> components = new();

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			Engine.objects.Add(this);
		}

		public Transform transform { get; }

		public GameObject gameObject => this;

		/// <summary>Adds a component of the type and runs its Awake.</summary>
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Engine.Call(c, "Awake");
			return c;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public void SetActive(bool value) => activeSelf = value;

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		internal override bool Dead => destroyed || gameObject.destroyed;

		public Transform transform => gameObject.transform;

		public Component GetComponent(Type type) => gameObject.GetComponent(type);
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	/// <summary>Position and rotation, relative to the parent where there is one.</summary>
	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : new Quaternion(parent.rotation.q * localRotation.q);
			set => localRotation = parent == null ? value : new Quaternion(N.Quaternion.Inverse(parent.rotation.q) * value.q);
		}

		/// <summary>Euler angles in degrees, each read back in 0..360.</summary>
		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value.x, value.y, value.z);
		}
	}

	/// <summary>The live scene and the frame step that the host drives.</summary>
	public static class Engine
	{
		public static readonly List<GameObject> objects = new();

		internal static void Call(Component c, string method) =>
			c.GetType().GetMethod(method, Type.EmptyTypes)?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);

		static List<MonoBehaviour> Behaviours() =>
			objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		/// <summary>One frame: Start once before a behaviour's first Update, then Update, LateUpdate and
		/// OnGUI on every live behaviour; then the frame's clicks end and Time moves on.</summary>
		public static void Step()
		{
			GUI.drawn.Clear();
			foreach (var b in Behaviours().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (var method in new[] { "Update", "LateUpdate", "OnGUI" })
				foreach (var b in Behaviours().Where(b => b.started && b))
					Call(b, method);
			GUI.click = null;
			Array.Clear(Input.buttonsDown);
			Time.time += Time.deltaTime;
		}

		/// <summary>Destroys every object, as loading a scene does.</summary>
		public static void Clear()
		{
			foreach (var o in objects)
				o.destroyed = true;
			objects.Clear();
		}
	}
}
