// The engine stand-in's frame loop and object life cycle, and its face to the host program:
// scene loading, frames, input, GUI clicks and log lines. Nothing here is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Hosting
{
	/// <summary>One control drawn by OnGUI in the last frame.</summary>
	public sealed class GuiControl
	{
		public string Kind;
		public Rect Rect;
		public string Text;
		public string Style;
		public float Angle;
	}

	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static readonly List<Action> nextFrame = new List<Action>();
		static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static int building;
		static string pendingLoad;
		internal static bool inFixedStep;
		internal static float fixedTimeLeft;
		internal static System.Random random = new System.Random();

		/// <summary>Where log lines go ("log: …", "exception: …", "scene: …", stand-in lines).</summary>
		public static Action<string> Output = Console.WriteLine;
		/// <summary>Tells whether the edition holds a scene of that name.</summary>
		public static Func<string, bool> SceneExists = name => false;
		/// <summary>Lays out the objects of a scene; called while the engine holds back Awake.</summary>
		public static Action<string> LayOutScene = name => { };
		public static bool QuitRequested { get; internal set; }
		public static List<GuiControl> LastGui { get { return GUI.drawn; } }
		/// <summary>A click at a GUI point (top-left origin), taken by the next frame's OnGUI.</summary>
		public static Vector2? PendingClick { get { return GUI.click; } set { GUI.click = value; } }
		public static SystemLanguage Language = SystemLanguage.English;

		public static void Log(string line) { Output(line); }

		/// <summary>Forgets every object, listener, setting and timer, for a fresh start of the host.</summary>
		public static void Reset(int width, int height, int seed, string prefsFile)
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear(); pendingStart.Clear(); pendingDestroy.Clear(); coroutines.Clear();
			loads.Clear(); nextFrame.Clear(); deferred.Clear();
			building = 0; pendingLoad = null; inFixedStep = false; fixedTimeLeft = 0;
			QuitRequested = false;
			GUI.drawn = new List<GuiControl>(); GUI.click = null;
			random = new System.Random(seed);
			Screen.width = width; Screen.height = height;
			Time.Reset();
			Input.Reset();
			Physics.Reset();
			Messenger.Reset();
			Application.loadedLevelName = string.Empty;
			QualitySettings.level = 0;
			RenderSettings.Reset();
			PlayerPrefs.Open(prefsFile);
		}

		public static List<GameObject> Objects() { return objects; }

		/// <summary>Every saved setting, ObscuredPrefs' own keys included.</summary>
		public static IEnumerable<KeyValuePair<string, object>> Prefs() { return PlayerPrefs.All(); }

		/// <summary>Keeps an object for Instantiate only: inactive, while its copies start active.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.isPrefab = true;
			go.activeSelfFlag = false;
			return go;
		}

		/// <summary>Loads a scene at once (the host's first scene).</summary>
		public static void LoadScene(string name)
		{
			pendingLoad = name;
			DoPendingLoad();
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void RunNextFrame(Action a) { nextFrame.Add(a); }

		internal static void RequestLoad(string name, AsyncOperation op)
		{
			pendingLoad = name;
			if (op != null) loads.Add(op);
		}

		// ---------------------------------------------------------------- components and life cycle

		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = go;
			FillStyles(c);
			go.components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				pendingStart.Add(mb);
				if (building > 0) deferred.Add(mb);
				else Refresh(mb);
			}
			return c;
		}

		/// <summary>The serializer never leaves a public GUIStyle null, and unnamed ones take the field's name.</summary>
		static void FillStyles(Component c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.FieldType != typeof(GUIStyle)) continue;
				GUIStyle s = (GUIStyle)f.GetValue(c);
				if (s == null) f.SetValue(c, s = new GUIStyle());
				if (string.IsNullOrEmpty(s.name)) s.name = f.Name;
			}
		}

		/// <summary>Brings a script's Awake/OnEnable/OnDisable in step with its object's state.</summary>
		static void Refresh(MonoBehaviour mb)
		{
			bool active = !mb.destroyed && mb.owner.activeInHierarchy;
			if (active && !mb.awoken)
			{
				mb.awoken = true;
				Send(mb, "Awake");
			}
			active = !mb.destroyed && mb.owner.activeInHierarchy;
			if (active && mb.enabledFlag && !mb.live)
			{
				mb.live = true;
				Send(mb, "OnEnable");
			}
			else if ((!active || !mb.enabledFlag) && mb.live)
			{
				mb.live = false;
				Send(mb, "OnDisable");
			}
		}

		static void Flush()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>(deferred);
			deferred.Clear();
			foreach (MonoBehaviour mb in list) Refresh(mb);
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.activeSelfFlag == value) return;
			go.activeSelfFlag = value;
			if (building > 0) return;
			foreach (GameObject g in Subtree(go))
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour) Refresh((MonoBehaviour)c);
		}

		internal static void SetEnabled(Behaviour b, bool value)
		{
			b.enabledFlag = value;
			if (b is MonoBehaviour && building == 0 && b.owner != null) Refresh((MonoBehaviour)b);
		}

		static List<GameObject> Subtree(GameObject go)
		{
			List<GameObject> list = new List<GameObject> { go };
			for (int i = 0; i < list.Count; i++)
				foreach (Transform t in list[i].transform.children) list.Add(t.gameObject);
			return list;
		}

		// ---------------------------------------------------------------- messages

		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			var key = (type, name, args);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == args) { found = m; break; }
				if (found != null) break;
			}
			methods[key] = found;
			return found;
		}

		/// <summary>Calls a message method if the script has one; an exception is logged and the frame goes on.</summary>
		internal static void Send(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
			if (m == null) return;
			try
			{
				object result = m.Invoke(mb, args);
				if (result is IEnumerator) StartCoroutine(mb, (IEnumerator)result, name);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException, mb.GetType().Name + "." + name);
			}
		}

		internal static void LogException(Exception e, string where)
		{
			string at = string.Empty;
			if (e.StackTrace != null)
			{
				string first = e.StackTrace.Split('\n')[0].Trim();
				int paren = first.IndexOf('(');
				at = " " + (paren > 0 ? first.Substring(0, paren) : first);
			}
			Output("exception: " + e.GetType().Name + ": " + e.Message + " in " + where + at);
		}

		/// <summary>Sends a message to every script on the object, as SendMessage does.</summary>
		internal static void SendToObject(GameObject go, string name, params object[] args)
		{
			// Disabled scripts are skipped here, while Unity's SendMessage still calls them. A
			// message that no script takes passes silently here, where Unity's default
			// RequireReceiver option logs an error.
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.live && !mb.destroyed) Send(mb, name, args);
			}
		}

		static List<MonoBehaviour> Running()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.started && mb.live) list.Add(mb);
				}
			return list;
		}

		static void SendAll(string name)
		{
			foreach (MonoBehaviour mb in Running())
				if (mb.live && !mb.destroyed) Send(mb, name);
		}

		// ---------------------------------------------------------------- frame

		/// <summary>Runs one frame of 1/30 s of unscaled time.</summary>
		public static void Frame()
		{
			// Every frame lasts exactly 1/30 s here, whereas Unity's frame time follows the real
			// clock.
			Time.BeginFrame(1f / 30f);
			foreach (Action a in nextFrame.ToArray()) { nextFrame.Remove(a); a(); }
			RunStarts();
			fixedTimeLeft += Time.deltaTime;
			while (fixedTimeLeft >= Time.fixedDeltaTime - 1e-6f && Time.timeScale > 0)
			{
				fixedTimeLeft -= Time.fixedDeltaTime;
				inFixedStep = true;
				SendAll("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				inFixedStep = false;
			}
			SendAll("Update");
			SendAll("LateUpdate");
			GUI.BeginFrame();
			SendAll("OnGUI");
			GUI.EndFrame();
			// Coroutines resume here, after LateUpdate and OnGUI. Unity resumes those waiting on
			// yield null or WaitForSeconds right after Update, before LateUpdate runs.
			RunCoroutines();
			DoDestroys();
			DoPendingLoad();
			Input.EndFrame();
			Time.EndFrame();
		}

		static void RunStarts()
		{
			bool again = true;
			while (again)
			{
				again = false;
				foreach (MonoBehaviour mb in pendingStart.ToArray())
				{
					if (mb.destroyed || mb.started) { pendingStart.Remove(mb); continue; }
					if (!mb.live) continue;
					mb.started = true;
					pendingStart.Remove(mb);
					again = true;
					Send(mb, "Start");
				}
			}
		}

		// ---------------------------------------------------------------- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = name };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext()) { co.done = true; return; }
			}
			catch (Exception e)
			{
				co.done = true;
				LogException(e, co.owner.GetType().Name + "." + (co.methodName ?? "coroutine"));
				return;
			}
			object current = co.routine.Current;
			// Only a Coroutine or a WaitForSeconds holds a routine for longer than a frame.
			// Anything else, an AsyncOperation included, resumes it on the next frame. Unity
			// instead waits for an AsyncOperation to finish, and resumes WaitForFixedUpdate and
			// WaitForEndOfFrame at those points in the frame.
			co.waitFor = current as Coroutine;
			co.resumeAt = current is WaitForSeconds ? Time.time + ((WaitForSeconds)current).seconds : 0;
			co.stepFrame = Time.frameCount;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.owner.activeInHierarchy) { co.done = true; continue; }
				if (co.stepFrame >= Time.frameCount) continue;
				if (co.waitFor != null && !co.waitFor.done) continue;
				if (Time.time + 1e-5f < co.resumeAt) continue;
				Step(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---------------------------------------------------------------- instantiate and destroy

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			building++;
			GameObject copy;
			try
			{
				copy = CloneTree(source, null, map);
				copy.name = source.name + "(Clone)";
				if (source.isPrefab) copy.activeSelfFlag = true;
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
				copy.transform.localPosition = position;
				copy.transform.localRotation = rotation;
			}
			finally { building--; }
			if (building == 0) Flush();
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelfFlag = source.activeSelfFlag;
			Transform st = source.transform, ct = copy.transform;
			ct.parentTransform = parent;
			if (parent != null) parent.children.Add(ct);
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			ct.localScale = st.localScale;
			map[source] = copy;
			map[st] = ct;
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed) map[c] = AddComponent(copy, c.GetType());
			foreach (Transform child in st.children) CloneTree(child.gameObject, ct, map);
			return copy;
		}

		/// <summary>
		/// Scripts keep their public and [SerializeField] fields (private ones come fresh from the
		/// constructor); engine components keep all their state. References into the copied
		/// hierarchy point at the copies.
		/// </summary>
		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
			{
				bool script = typeof(MonoBehaviour).IsAssignableFrom(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly) continue;
					if (script && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(copy, MapValue(f.GetValue(source), map));
				}
			}
		}

		static object MapValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			GUIStyle style = value as GUIStyle;
			if (style != null) return new GUIStyle(style);
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(array.GetValue(i), map), i);
				return copy;
			}
			// Any other reference, such as a List or a serializable class, ends up shared by the
			// source and the copy. Unity's Instantiate gives the copy its own by serializing such
			// fields.
			return value;
		}

		internal static void Destroy(Object obj)
		{
			if (!ReferenceEquals(obj, null) && !obj.destroyed && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
		}

		static void DoDestroys()
		{
			while (pendingDestroy.Count > 0)
			{
				Object obj = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				DestroyNow(obj);
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				// Destroying a Transform destroys its whole object here, whereas Unity refuses and
				// logs an error instead.
				if (c is Transform) { DestroyNow(c.owner); return; }
				DisableForDestroy(c);
				c.destroyed = true;
				c.owner.components.Remove(c);
				return;
			}
			List<GameObject> tree = Subtree(go);
			foreach (GameObject g in tree)
				foreach (Component c in g.components.ToArray()) DisableForDestroy(c);
			foreach (GameObject g in tree)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
				objects.Remove(g);
			}
			if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
		}

		static void DisableForDestroy(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			if (mb.live) { mb.live = false; Send(mb, "OnDisable"); }
			if (mb.awoken) Send(mb, "OnDestroy");
		}

		// ---------------------------------------------------------------- scenes

		static void DoPendingLoad()
		{
			if (pendingLoad == null) return;
			string name = pendingLoad;
			pendingLoad = null;
			if (!SceneExists(name))
			{
				Output("log: Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				loads.Clear();
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parentTransform == null && !go.keepOnLoad) DestroyNow(go);
			pendingDestroy.Clear();
			Application.loadedLevelName = name;
			Output("scene: " + name);
			building++;
			try { LayOutScene(name); }
			finally { building--; }
			if (building == 0) Flush();
			foreach (AsyncOperation op in loads) op.loaded = true;
			loads.Clear();
		}

		internal static void Quit()
		{
			PlayerPrefs.Save();
			QuitRequested = true;
		}
	}
}
