// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): just what the game's scripts use. Engine.cs runs the messages.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static T Instantiate<T>(T original) where T : Object
		{
			// Only a GameObject can be cloned here: a component throws InvalidCastException,
			// unlike Unity, which clones the component's GameObject and returns the copied
			// component.
			return (T)(Object)Engine.Clone((GameObject)(Object)original);
		}

		public static void Destroy(Object obj)
		{
			// A component passed here reaches Engine.Destroy as null, unlike Unity, which removes
			// just that component.
			Engine.Destroy(obj as GameObject);
		}

		/// <summary>
		/// Only a GameObject is accepted: a component throws InvalidCastException here, whereas
		/// Unity keeps that component's GameObject across loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).keepOnLoad = true;
		}

		/// <summary>As in Unity, a destroyed object compares equal to null.</summary>
		public static bool operator ==(Object a, Object b)
		{
			return ReferenceEquals(Live(a), Live(b));
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		static Object Live(Object o)
		{
			// Only a destroyed GameObject counts as gone: a component on one still compares
			// unequal to null, unlike Unity, where that component compares equal to null too.
			return o is GameObject go && go.destroyed ? null : o;
		}
	}

	public class MissingReferenceException : System.Exception
	{
		public MissingReferenceException(string message) : base(message) { }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, destroyed, keepOnLoad;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
			if (active == value) return;
			bool before = activeInHierarchy;
			active = value;
			if (before != activeInHierarchy) Engine.ActiveChanged(this, !before);
		}

		internal void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour) Engine.behaviours.Add(behaviour);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			if (component is MonoBehaviour behaviour && activeInHierarchy) Engine.Wake(behaviour);
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component component in components)
				if (component is T found) return found;
			return null;
		}

		public Component GetComponent(System.Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual Component CloneFor(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = null;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain flag here: setting it sends no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, on, started;

		internal override Component CloneFor(GameObject owner)
		{
			MonoBehaviour copy = (MonoBehaviour)base.CloneFor(owner);
			copy.awoken = copy.on = copy.started = false;
			return copy;
		}

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Pending { owner = this, name = methodName, due = Engine.time + time });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(p => p.owner == this && p.name == methodName);
		}

		public void StartCoroutine(string methodName)
		{
			Engine.StartCoroutine(this, methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	/// <summary>A translation-only hierarchy: a child's world position is its parent's plus its own.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 euler;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get { return parentTransform; } }
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform newParent)
		{
			Vector3 world = position;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			position = world;
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 eulerAngles
		{
			get { return euler; }
			set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }

		static float Wrap(float angle)
		{
			angle %= 360f;
			return angle < 0 ? angle + 360f : angle + 0f;
		}

		public void Rotate(Vector3 eulers)
		{
			eulerAngles = euler + eulers;
		}

		public void LookAt(Transform target)
		{
			Vector3 direction = (target.position - position).normalized;
			if (direction.magnitude == 0) return;
			eulerAngles = new Vector3(-Mathf.Asin(direction.y) * Mathf.Rad2Deg, Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg, 0);
		}

		/// <summary>The local up axis turned by z, then x, then y, as Unity orders its angles.</summary>
		public Vector3 up
		{
			get
			{
				float x = euler.x * Mathf.Deg2Rad, y = euler.y * Mathf.Deg2Rad, z = euler.z * Mathf.Deg2Rad;
				Vector3 v = new Vector3(-Mathf.Sin(z), Mathf.Cos(z) * Mathf.Cos(x), Mathf.Cos(z) * Mathf.Sin(x));
				return new Vector3(v.x * Mathf.Cos(y) + v.z * Mathf.Sin(y), v.y, -v.x * Mathf.Sin(y) + v.z * Mathf.Cos(y));
			}
		}
	}
}
