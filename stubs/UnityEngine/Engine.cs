// Stand-in for the Unity engine's player loop, written for this project: lifecycle messages, frames,
// coroutines, Invoke, SendMessage, Instantiate/Destroy, scenes and prefabs. Not a Unity class: the
// start program (host/) builds scenes and runs frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Keeps every scene object, component, coroutine, pending Invoke and pending Destroy in static
	/// lists and drives them frame by frame. Step advances Time by a fixed frame and runs
	/// FixedUpdate, trigger checks, Update, coroutines, Invoke, LateUpdate, culling and
	/// end-of-frame coroutines. It then ends doomed objects and loads any requested scene.
	/// Lifecycle methods are found by name through reflection and cached. Refresh sends Awake,
	/// OnEnable and OnDisable whenever activity changes outside a build, and Reset clears
	/// everything for a new start.
	/// </summary>
	public static class Engine
	{
		/// <summary>
		/// Unity's frames vary in length, and FixedUpdate runs on its own step, possibly several
		/// times or not at all in a frame. Here each frame is this long and has exactly one
		/// FixedUpdate phase.
		/// </summary>
		public const float FrameTime = 1f / 30f;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> comps = new List<Component>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<(MonoBehaviour mb, string method, float at, float rate)> invokes = new List<(MonoBehaviour, string, float, float)>();
		static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly HashSet<Component> awoken = new HashSet<Component>(), started = new HashSet<Component>(), enabledNow = new HashSet<Component>();
		static int building;
		static int pendingLevel = -1;
		static AsyncOperation pendingOp;
		public static bool QuitRequested;

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		internal static void Register(GameObject go) { objects.Add(go); }

		// ---- scenes and prefabs ----
		public static void RegisterScene(int index, Action builder) { scenes[index] = builder; }
		public static void BeginBuild() { building++; }
		public static void EndBuild()
		{
			if (--building > 0) return;
			foreach (Component c in comps.ToArray()) if (!c.go.isAsset) FillPlaceholders(c);
			Refresh();
		}
		public static GameObject MakeAsset(GameObject root)
		{
			foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
			{
				t.gameObject.isAsset = true;
				objects.Remove(t.gameObject);
				foreach (Component c in t.gameObject.components) { comps.Remove(c); FillPlaceholders(c); }
			}
			return root;
		}
		public static void LoadLevel(int index, AsyncOperation op)
		{
			pendingLevel = index;
			pendingOp = op;
		}
		static void DoLoad()
		{
			int index = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			Application.loadedLevel = index;
			BeginBuild();
			Action builder;
			if (scenes.TryGetValue(index, out builder)) builder();
			EndBuild();
			if (pendingOp != null) { pendingOp.isDone = true; pendingOp.progress = 1f; pendingOp = null; }
		}

		// ---- lifecycle ----
		internal static bool Live(Component c)
		{
			if (c.destroyed || c.go.isAsset || !c.go.activeInHierarchy) return false;
			Behaviour b = c as Behaviour;
			return b == null || b.enabled;
		}
		// Awake, OnEnable and OnDisable for the given components (all when none are given).
		static void Refresh(IEnumerable<Component> scope = null)
		{
			if (building > 0) return;
			foreach (Component c in new List<Component>(scope ?? comps))
			{
				if (c.destroyed || c.go.isAsset) continue;
				if (!awoken.Contains(c) && c.go.activeInHierarchy)
				{
					awoken.Add(c);
					Call(c, "Awake");
				}
				bool live = Live(c);
				if (live && !enabledNow.Contains(c) && awoken.Contains(c)) { enabledNow.Add(c); Call(c, "OnEnable"); }
				else if (!live && enabledNow.Contains(c)) { enabledNow.Remove(c); Call(c, "OnDisable"); }
			}
		}
		internal static void SetActive(GameObject go, bool value, bool recursive)
		{
			go.selfActive = value;
			if (recursive) foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.selfActive = value;
			if (!go.activeInHierarchy)
				foreach (Coroutine r in routines) if (r.owner.go != null && !r.owner.go.activeInHierarchy) r.done = true;
			Refresh(Subtree(go));
		}
		internal static void EnabledChanged(Behaviour b) { Refresh(new Component[] { b }); }
		static List<Component> Subtree(GameObject go)
		{
			List<Component> list = new List<Component>();
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) list.AddRange(t.gameObject.components);
			return list;
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = go.AddInternal((Component)Activator.CreateInstance(type, true));
			FillDefaults(c);
			if (!go.isAsset) comps.Add(c);
			Refresh(new Component[] { c });
			return c;
		}

		// Unity fills a scene object's serialized fields: arrays, lists, strings and serializable classes
		// are never null, and references the scene leaves unset get blank placeholders here.
		static bool Serialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
		}
		static bool IsStub(Type t) { return t.Assembly == typeof(Engine).Assembly; }
		static IEnumerable<FieldInfo> ScriptFields(Component c)
		{
			for (Type t = c.GetType(); t != null && !IsStub(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f)) yield return f;
		}
		static object DefaultFor(Type t)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
			if (t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.IsSerializable && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
				return Activator.CreateInstance(t);
			return null;
		}
		static void FillDefaults(Component c)
		{
			foreach (FieldInfo f in ScriptFields(c))
				if (f.GetValue(c) == null) { object v = DefaultFor(f.FieldType); if (v != null) f.SetValue(c, v); }
		}
		static void FillPlaceholders(Component c) { FillPlaceholders(c, 0); }
		// Fields a scene leaves unset on purpose (the script fills them itself, e.g. from Resources).
		static readonly HashSet<(Component, string)> leftEmpty = new HashSet<(Component, string)>();
		public static void LeaveEmpty(Component c, params string[] fields) { foreach (string f in fields) leftEmpty.Add((c, f)); }
		static void FillPlaceholders(Component c, int depth)
		{
			foreach (FieldInfo f in ScriptFields(c))
			{
				if (f.GetValue(c) != null || leftEmpty.Contains((c, f.Name))) continue;
				Type t = f.FieldType;
				object v = DefaultFor(t);
				// Component fields are filled only while depth is below 2, so the chain stops two
				// placeholders down; GameObject fields are filled at every depth.
				if (v == null && (t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && depth < 2)))
				{
					GameObject child = new GameObject(f.Name);
					child.layer = c.go.layer;
					if (c.go.isAsset) { child.isAsset = true; objects.Remove(child); }
					child.transform.SetParentLocal(c.transform);
					if (t == typeof(GameObject)) v = child;
					else if (t == typeof(Transform)) v = child.transform;
					else
					{
						Component pc = child.AddInternal((Component)Activator.CreateInstance(t, true));
						if (!child.isAsset) comps.Add(pc);
						FillDefaults(pc);
						FillPlaceholders(pc, depth + 1);
						v = pc;
					}
				}
				else if (v == null && typeof(Object).IsAssignableFrom(t) && IsStub(t) && !t.IsAbstract && !typeof(Component).IsAssignableFrom(t)
					&& t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				{
					Object asset = (Object)Activator.CreateInstance(t, true);
					asset.name = f.Name;
					v = asset;
				}
				if (v != null) f.SetValue(c, v);
			}
		}

		// ---- messages ----
		internal static MethodInfo FindMethod(Type type, string name)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, name), out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethod) { m = mi; if (mi.GetParameters().Length == 0) break; }
			methods[(type, name)] = m;
			return m;
		}
		static bool Call(Component c, string name, object arg = null)
		{
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 1 ? new object[] { arg } : null;
			object r;
			try { r = m.Invoke(c, args); }
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return true;
			}
			if (r is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)r, name);
			return true;
		}
		internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options)
		{
			bool found = false;
			foreach (Component c in go.components.ToArray())
				if (!c.destroyed && c is Behaviour && Call(c, name, value)) found = true;
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}
		// Sends a message to every live script, as the engine does for OnApplicationQuit and the like.
		public static void SendToAll(string name, object value = null)
		{
			foreach (Component c in comps.ToArray()) if (Live(c)) Call(c, name, value);
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string first = name.TrimStart('/').Split('/')[0];
				foreach (GameObject go in objects)
					if (go.transform.parent == null && go.name == first && go.activeInHierarchy)
					{
						Transform t = go.transform.Find(name.TrimStart('/').Substring(first.Length).TrimStart('/'));
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			foreach (GameObject go in objects) if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in objects) if (!go.destroyed && go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
		public static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) return t;
			}
			return null;
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.go;
			if (srcGo == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<Object, Object>(), true);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			BeginBuild();
			GameObject root = CloneTree(srcGo, map);
			root.name = srcGo.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map, IsStub(p.Key.GetType()));
			if (pos.HasValue) root.transform.position = pos.Value;
			if (rot.HasValue) root.transform.rotation = rot.Value;
			building--;
			Refresh(Subtree(root));
			Object result;
			map.TryGetValue(original, out result);
			return result;
		}
		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag; go.layer = src.layer; go.selfActive = src.selfActive;
			Transform st = src.transform, t = go.transform;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			map[src] = go; map[st] = t;
			for (int i = 1; i < src.components.Count; i++)
			{
				Component c = go.AddInternal((Component)Activator.CreateInstance(src.components[i].GetType(), true));
				comps.Add(c);
				map[src.components[i]] = c;
			}
			foreach (Transform child in st.children.ToArray()) CloneTree(child.gameObject, map).transform.SetParentLocal(t);
			return go;
		}
		static readonly HashSet<string> internalFields = new HashSet<string> { "go", "destroyed", "id", "objName" };
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, bool all)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || (f.DeclaringType.Assembly == typeof(Engine).Assembly && internalFields.Contains(f.Name))) continue;
					if (!all && !IsStub(t) && !Serialized(f)) continue;
					f.SetValue(dst, MapValue(f.GetValue(src), map));
				}
		}
		static object MapValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			Object o = v as Object;
			if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Array a = v as Array;
			if (a != null)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(MapValue(a.GetValue(i), map), i);
				return copy;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) copy.Add(MapValue(e, map));
				return copy;
			}
			if (t.IsClass && t != typeof(string) && t.IsSerializable && !(v is Delegate) && t.GetConstructor(Type.EmptyTypes) != null)
			{
				object copy = Activator.CreateInstance(t);
				CopyFields(v, copy, map, true);
				return copy;
			}
			return v;
		}

		// ---- Destroy ----
		internal static void Destroy(Object obj, float t)
		{
			// Unity ends the object after the current frame's updates, before rendering. Here it
			// ends at the close of the first Step whose time has reached the delay, after culling.
			if (obj != null) doomed.Add((obj, Time.time + t));
		}
		/// <summary>
		/// A Transform passed here is only marked destroyed, while its object and tree stay; Unity
		/// refuses to destroy a Transform.
		/// </summary>
		public static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null)
			{
				// The whole tree is taken first: an ended Transform no longer counts as a component.
				Transform[] tree = go.GetComponentsInChildren<Transform>(true);
				foreach (Transform ch in tree)
					foreach (Component cc in ch.gameObject.components.ToArray()) EndComponent(cc);
				foreach (Transform ch in tree) { ch.gameObject.destroyed = true; objects.Remove(ch.gameObject); }
				go.transform.SetParentLocal(null);
			}
			else if (c != null && !(c is Transform))
			{
				EndComponent(c);
				c.go.components.Remove(c);
			}
			else obj.destroyed = true;
		}
		static void EndComponent(Component c)
		{
			if (c.destroyed) return;
			if (enabledNow.Remove(c)) Call(c, "OnDisable");
			if (awoken.Contains(c)) Call(c, "OnDestroy");
			c.destroyed = true;
			comps.Remove(c);
			awoken.Remove(c); started.Remove(c);
			foreach (Coroutine r in routines) if (r.owner == c) r.done = true;
		}

		// ---- coroutines and Invoke ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
		{
			Coroutine co = new Coroutine { owner = mb, methodName = name };
			if (routine == null) { co.done = true; return co; }
			co.stack.Push(routine);
			routines.Add(co);
			Advance(co);
			return co;
		}
		static void Advance(Coroutine co)
		{
			co.waitFor = null;
			while (!co.done && co.stack.Count > 0)
			{
				IEnumerator e = co.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); co.done = true; break; }
				if (!more) { co.stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				co.waitFor = y ?? co;
				return;
			}
			co.done = true;
		}
		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.waitFor;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (w is WaitForSeconds) return Time.time >= co.resumeAt;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is Coroutine && w != co) return ((Coroutine)w).done;
			return true;
		}
		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in routines.ToArray())
				if (!co.done && Ready(co, endOfFrame)) Advance(co);
			routines.RemoveAll(c => c.done);
		}
		internal static void StopCoroutines(MonoBehaviour mb, string name, IEnumerator routine)
		{
			foreach (Coroutine co in routines)
				if (co.owner == mb && (name == null || co.methodName == name) && (routine == null || co.stack.Contains(routine))) co.done = true;
		}
		internal static void Invoke(MonoBehaviour mb, string method, float time, float rate) { invokes.Add((mb, method, Time.time + time, rate)); }
		internal static void CancelInvoke(MonoBehaviour mb, string method) { invokes.RemoveAll(i => i.mb == mb && (method == null || i.method == method)); }
		static void RunInvokes()
		{
			foreach (var i in invokes.ToArray())
			{
				if (i.at > Time.time || !invokes.Contains(i)) continue;
				invokes.Remove(i);
				if (i.mb.destroyed) continue;
				if (i.rate >= 0f) invokes.Add((i.mb, i.method, i.at + Mathf.Max(i.rate, FrameTime), i.rate));
				Call(i.mb, i.method);
			}
		}

		// ---- frames ----
		static void Phase(string name)
		{
			foreach (Component c in comps.ToArray())
			{
				if (!Live(c)) continue;
				if (!started.Contains(c)) { started.Add(c); Call(c, "Start"); if (!Live(c)) continue; }
				Call(c, name);
			}
		}
		// Rendering's culling: a renderer that comes into (or leaves) every enabled camera's view that
		// draws its layer is sent OnBecameVisible (OnBecameInvisible).
		static readonly HashSet<Renderer> seen = new HashSet<Renderer>();
		static void Cull()
		{
			List<Camera> cams = comps.OfType<Camera>().Where(Live).ToList();
			foreach (Renderer r in comps.OfType<Renderer>().ToArray())
			{
				bool visible = Live(r) && r.enabled && cams.Any(c => c.Sees(r));
				if (visible == seen.Contains(r) || (!visible && !Live(r))) continue;
				if (visible) seen.Add(r); else seen.Remove(r);
				SendMessage(r.gameObject, visible ? "OnBecameVisible" : "OnBecameInvisible", null, SendMessageOptions.DontRequireReceiver);
			}
			seen.RemoveWhere(r => r.destroyed);
		}
		public static void Step()
		{
			Time.Advance(FrameTime);
			Phase("FixedUpdate");
			Physics.Step();
			Phase("Update");
			RunCoroutines(false);
			RunInvokes();
			Phase("LateUpdate");
			Cull();
			RunCoroutines(true);
			foreach (var d in doomed.ToArray())
				if (d.at <= Time.time) { doomed.Remove(d); DestroyNow(d.obj); }
			Input.EndFrame();
			if (pendingLevel >= 0) DoLoad();
		}
		public static void Run(float seconds)
		{
			float end = Time.realtimeSinceStartup + seconds - FrameTime / 2f;
			while (Time.realtimeSinceStartup < end && !QuitRequested) Step();
		}
		// Starts scene 0 as the player does when the game opens.
		public static void Start(int firstScene)
		{
			pendingLevel = firstScene;
			DoLoad();
		}
		// Ends everything, so a new start (a test) begins from nothing.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear(); comps.Clear(); seen.Clear(); routines.Clear(); invokes.Clear(); doomed.Clear(); scenes.Clear();
			awoken.Clear(); started.Clear(); enabledNow.Clear();
			building = 0; pendingLevel = -1; pendingOp = null; QuitRequested = false;
			leftEmpty.Clear();
			Time.Reset();
			Input.EndFrame();
			Resources.Clear();
		}
	}
}
