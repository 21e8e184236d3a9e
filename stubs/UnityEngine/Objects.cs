// A stand-in for the Unity engine, not the engine: objects, their components and scripts, and
// their place in space, holding only the members that src/ and the start call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
	/// <summary>
	/// Keeps every scene object in Engine.objects, each with a list of components and a place in a
	/// parent-child transform tree, from which lookups, activity and world position and rotation
	/// are derived. Object defines no == here, so a destroyed object still compares unequal to
	/// null, unlike Unity, where a destroyed object equals null.
	/// </summary>
	public class Object
	{
		public string name;

		/// <summary>Copies a GameObject with its components and children into the scene.</summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Copy(original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active };
			copy.components.Clear();
			foreach (Component component in original.components)
			{
				// Fields are copied shallowly, so a copied script's references to other objects
				// still point at the originals, unlike Unity, which points references inside the
				// copied hierarchy at the copies.
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
				if (clone is MonoBehaviour script) script.started = false;
			}
			copy.transform = copy.GetComponent<Transform>();
			copy.transform.children = new List<Transform>();
			copy.transform.parent = parent;
			foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform);
			return copy;
		}

		/// <summary>Removes the object and its children at the end of the frame.</summary>
		public static void Destroy(GameObject obj)
		{
			Engine.doomed.Add(obj);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal bool active = true;
		internal bool destroyed;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		internal bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// No Awake is called here, unlike Unity, which calls it as the component is added to
			// an active object.
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children) child.gameObject.SetActiveRecursively(state);
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}
	}

	/// <summary>Position and rotation; a child follows its parent's position and rotation.</summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal N.Quaternion localRotation = N.Quaternion.Identity;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		internal N.Quaternion world
		{
			get { return parent == null ? localRotation : parent.world * localRotation; }
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : new Vector3(parent.position.n + N.Vector3.Transform(localPosition.n, parent.world)); }
			set { localPosition = parent == null ? value : new Vector3(N.Vector3.Transform(value.n - parent.position.n, N.Quaternion.Inverse(parent.world))); }
		}

		public Quaternion rotation
		{
			get { return new Quaternion(world); }
			set { localRotation = parent == null ? value.q : N.Quaternion.Inverse(parent.world) * value.q; }
		}

		/// <summary>Angles in degrees, 0 to 360, turned about z, then x, then y.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				N.Quaternion q = world;
				float x = System.MathF.Asin(System.Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1));
				float y = System.MathF.Atan2(2 * (q.W * q.Y + q.X * q.Z), 1 - 2 * (q.X * q.X + q.Y * q.Y));
				float z = System.MathF.Atan2(2 * (q.W * q.Z + q.X * q.Y), 1 - 2 * (q.X * q.X + q.Z * q.Z));
				return new Vector3(Degrees(x), Degrees(y), Degrees(z));
			}
		}

		static float Degrees(float radians)
		{
			return (radians * 180 / System.MathF.PI + 360) % 360;
		}

		public Transform Find(string name)
		{
			return children.FirstOrDefault(child => child.gameObject.name == name);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			N.Quaternion turn = N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.n), angle * System.MathF.PI / 180);
			position = new Vector3(point.n + N.Vector3.Transform(position.n - point.n, turn));
			rotation = new Quaternion(turn * world);
		}
	}

	/// <summary>A trigger sphere with a centre local to its object.</summary>
	public class Collider : Component
	{
		public float radius;
		public Vector3 center;

		internal N.Vector3 worldCenter
		{
			get { return transform.position.n + N.Vector3.Transform(center.n, transform.world); }
		}
	}
}
