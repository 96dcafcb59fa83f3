// Plain stand-in of the game engine's object model, not the engine: GameObjects with components in one scene,
// only the members the game's scripts call.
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

		// An Object in an if is false once null or destroyed.
		public static implicit operator bool (Object o) => o is not null && !o.destroyed;

		// Copies the original's GameObject with all its components into the scene, wakes the copy and returns
		// the copy's part that matches the original.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var copy = new GameObject(source.name) { tag = source.tag };
			foreach (Component part in source.components.Skip(1))
			{
				var clone = (Component)part.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour behaviour)
					behaviour.awoken = behaviour.started = false;
				copy.components.Add(clone);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (MonoBehaviour behaviour in copy.components.OfType<MonoBehaviour>())
				Engine.Wake(behaviour);
			return original is GameObject ? copy : copy.components[source.components.IndexOf((Component)original)];
		}

		public static void Destroy (Object o)
		{
			o.destroyed = true;
			if (o is GameObject g)
			{
				Engine.scene.Remove(g);
				g.components.ForEach(c => c.destroyed = true);
			}
			else if (o is Component c)
				c.gameObject.components.Remove(c);
		}

		// Destroy already takes effect at once here.
		public static void DestroyImmediate (Object o) => Destroy(o);

		// Kept through scene loads.
		public static void DontDestroyOnLoad (Object o) => (o as GameObject ?? ((Component)o).gameObject).kept = true;

		public static Object FindObjectOfType (Type type) =>
			Engine.scene.Where(g => g.active).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool active = true;
		public Transform transform;
		internal bool kept;
		public readonly List<Component> components = new List<Component>();

		// Joins the scene; the host keeps a prefab out of it by taking it out of Engine.scene.
		public GameObject (string name = "New Game Object")
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			Engine.scene.Add(this);
		}

		public Renderer renderer => GetComponent<Renderer>();

		public Component AddComponent (Type type)
		{
			var part = (Component)Activator.CreateInstance(type);
			part.gameObject = this;
			components.Add(part);
			return part;
		}

		public T AddComponent<T> () where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent (Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public T GetComponent<T> () where T : Component => (T)GetComponent(typeof(T));

		public static GameObject FindGameObjectWithTag (string tag) => Engine.scene.FirstOrDefault(g => g.active && g.tag == tag);

		// Calls the named method on each behaviour that has it.
		public void SendMessage (string method, object value)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(behaviour, method, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public AudioSource audio => gameObject.GetComponent<AudioSource>();

		public bool active
		{
			get => gameObject.active;
			set => gameObject.active = value;
		}

		// This object's components and those of the objects below it.
		public Component[] GetComponentsInChildren (Type type) =>
			Engine.scene.Where(g => g.active && g.transform.IsUnder(transform))
				.SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		// Runs the routine to its end at once.
		public void StartCoroutine (IEnumerator routine)
		{
			while (routine.MoveNext()) { }
		}
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;

		internal bool IsUnder (Transform root)
		{
			for (Transform t = this; t != null; t = t.parent)
				if (t == root)
					return true;
			return false;
		}

		public void Translate (Vector3 move, Space relativeTo = Space.Self) =>
			position += relativeTo == Space.World ? move : rotation * move;

		public void Translate (float x, float y, float z, Space relativeTo) => Translate(new Vector3(x, y, z), relativeTo);

		// Euler angles in degrees, in this transform's own axes.
		public void Rotate (Vector3 eulerAngles)
		{
			const float toRadians = MathF.PI / 180;
			rotation.q *= System.Numerics.Quaternion.CreateFromYawPitchRoll(eulerAngles.y * toRadians, eulerAngles.x * toRadians, eulerAngles.z * toRadians);
		}

		public Vector3 TransformPoint (float x, float y, float z) => position + rotation * new Vector3(x, y, z);
	}
}
