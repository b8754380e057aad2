// Stand-in for UnityEngine's object model: Object (with the engine's null semantics for destroyed
// objects), GameObject, Component, Behaviour and MonoBehaviour. The life cycle itself runs in
// Hosting/Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Hosting;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	public class Object
	{
		string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		/// <summary>
		/// Equality is by reference alone in this stub, unlike Unity, whose Equals follows the same
		/// null rules as ==, so a destroyed object gives false for Equals(null) here but true in
		/// Unity.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Returns a copy of the same kind as original: a Transform gives the copy's Transform.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, position, rotation);
		}

		/// <summary>Deferred to the end of the frame, as in the engine.</summary>
		public static void Destroy(Object obj) { Engine.Destroy(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.Objects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keepOnLoad;
		internal bool isPrefab;
		/// <summary>
		/// Any string can be set in this stub, unlike Unity, which throws when the tag is not
		/// defined.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			Engine.Register(this);
			AddComponent<Transform>();
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) { Engine.SetActive(this, value); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return Engine.AddComponent(this, type); }

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T && !c.destroyed) list.Add(c as T);
			return list.ToArray();
		}

		/// <summary>Components of the active objects in this object's hierarchy, itself first.</summary>
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> list = new List<T>();
			if (activeInHierarchy) list.AddRange(GetComponents<T>());
			foreach (Transform child in transform.children) list.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return list.ToArray();
		}

		/// <summary>Calls the method of that name on every running script of this object.</summary>
		public void SendMessage(string methodName) { Engine.SendToObject(this, methodName); }
		public void SendMessage(string methodName, object value) { Engine.SendToObject(this, methodName, value); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		/// <summary>First active object with this name, as in the engine.</summary>
		public static GameObject Find(string name)
		{
			// Names are compared whole in this stub, unlike Unity, where a name holding a slash is
			// walked as a path through the hierarchy.
			foreach (GameObject go in Engine.Objects())
				if (go.activeInHierarchy && go.name == name) return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			foreach (GameObject go in Engine.Objects())
				if (go.activeInHierarchy && go.tag == tag) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			// A tag that is not defined gives an empty array in this stub, where Unity throws.
			foreach (GameObject go in Engine.Objects())
				if (go.activeInHierarchy && go.tag == tag) list.Add(go);
			return list.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }

		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Camera camera { get { return owner.camera; } }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set { Engine.SetEnabled(this, value); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

		/// <summary>Finds the coroutine method by name, whatever its access, as the engine does.</summary>
		public Coroutine StartCoroutine(string methodName)
		{
			System.Reflection.MethodInfo m = Engine.FindMethod(GetType(), methodName, 0);
			if (m == null) throw new MissingMethodException(GetType().Name, methodName);
			return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal float resumeAt;
		internal int stepFrame;
		internal Coroutine waitFor;
		internal bool done;
	}

	public sealed class AsyncOperation : YieldInstruction
	{
		internal bool loaded;
		public bool isDone { get { return loaded; } }
	}
}
