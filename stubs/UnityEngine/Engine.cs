// Stand-in for the Unity engine: the frame loop, messages, coroutines, Instantiate and Destroy,
// level loading, and the few stand-in-only members a host uses to drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Engine
	{
		internal static List<GameObject> Scene = new List<GameObject>();
		static Dictionary<int, Action> levels = new Dictionary<int, Action>();
		static int pendingLevel = -1;
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<(MonoBehaviour mb, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static List<(Object obj, float at)> destroys = new List<(Object, float)>();
		static Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

		public static TextWriter Out = Console.Out;
		public static bool QuitRequested;
		public static int LoadedLevel = -1;

		public static void Print(string line) { Out.WriteLine(line); }

		// ---- host side ----
		public static void RegisterLevel(int index, Action build) { levels[index] = build; }
		public static void Prefab(GameObject go)
		{
			Walk(go.transform, t => { t.gameObject.prefab = true; Scene.Remove(t.gameObject); });
		}
		public static void Run(int frames) { for (int i = 0; i < frames; i++) Step(); }
		// The first scene object of that name, active or not.
		public static GameObject Named(string name)
		{
			foreach (GameObject go in Scene) if (go.name == name) return go;
			return null;
		}

		public static void Reset()
		{
			Scene.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear();
			pendingLevel = -1; LoadedLevel = -1; QuitRequested = false;
			Time.time = 0f; Time.frameCount = 0;
			Input.Reset(); PlayerPrefs.DeleteAll(); Random.InitState(0);
			ResetMedia(); Physics.Reset();
		}

		public static void LoadLevel(int index)
		{
			if (!levels.TryGetValue(index, out Action build)) { Debug.LogError("Level " + index + " is not registered"); return; }
			foreach (GameObject go in Scene.ToArray()) {
				if (go.transform.root.gameObject.keep) continue;
				Kill(go);
			}
			coroutines.RemoveAll(c => c.owner.gameObject.destroyed);
			invokes.RemoveAll(i => i.mb.gameObject.destroyed);
			LoadedLevel = index;
			Print("level: " + index);
			build();
		}

		// One frame of 0.02 s.
		public static void Step()
		{
			// Time.time goes up by exactly fixedDeltaTime on each frame after the first, so in
			// this stub it counts simulated frames, unlike Unity, where it follows the time that
			// really passes between frames.
			if (Time.frameCount > 0) Time.time += Time.fixedDeltaTime;
			Time.frameCount++;
			Input.BeginFrame();
			foreach (MonoBehaviour mb in Scripts()) if (!mb.awoken && mb.gameObject.activeInHierarchy) Awaken(mb);
			foreach (MonoBehaviour mb in Scripts()) if (!mb.started && mb.isActiveAndEnabled) BeginScript(mb);
			Input.SendMouse();
			// FixedUpdate runs exactly once per frame here, unlike Unity, which runs it zero, one
			// or several times in a frame depending on how much time has passed.
			foreach (MonoBehaviour mb in Scripts()) if (mb.isActiveAndEnabled && mb.started) Call(mb, "FixedUpdate");
			Physics.Step();
			foreach (MonoBehaviour mb in Scripts()) if (mb.isActiveAndEnabled && mb.started) Call(mb, "Update");
			RunCoroutines();
			RunInvokes();
			foreach (MonoBehaviour mb in Scripts()) if (mb.isActiveAndEnabled && mb.started) Call(mb, "LateUpdate");
			BeginGui();
			foreach (MonoBehaviour mb in Scripts()) if (mb.isActiveAndEnabled && mb.started) Call(mb, "OnGUI");
			EndGui();
			UpdateVisibility();
			RunDestroys();
			if (pendingLevel >= 0) { int l = pendingLevel; pendingLevel = -1; LoadLevel(l); }
		}

		internal static void RequestLevel(int index) { pendingLevel = index; }

		// ---- scripts ----
		internal static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Scene.ToArray())
				if (go.InScene) foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb && !mb.destroyed) list.Add(mb);
			return list;
		}
		internal static List<MonoBehaviour> ScriptsIn(GameObject root, bool activeOnly)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			Walk(root.transform, t => {
				if (activeOnly && !t.gameObject.activeInHierarchy) return;
				foreach (Component c in t.gameObject.components) if (c is MonoBehaviour mb && mb.enabled) list.Add(mb);
			});
			return list;
		}
		static void Awaken(MonoBehaviour mb)
		{
			mb.awoken = true;
			Call(mb, "Awake");
			if (mb.enabled) Call(mb, "OnEnable");
		}
		static void BeginScript(MonoBehaviour mb)
		{
			mb.started = true;
			Call(mb, "Start");
		}
		internal static void Enabled(MonoBehaviour mb)
		{
			if (!mb.gameObject.InScene) return;
			if (!mb.awoken) Awaken(mb); else Call(mb, "OnEnable");
		}
		internal static void Disabled(MonoBehaviour mb)
		{
			if (!mb.awoken) return;
			Call(mb, "OnDisable");
			if (!mb.gameObject.activeInHierarchy) coroutines.RemoveAll(c => c.owner == mb);
		}

		internal static void Walk(Transform t, Action<Transform> action)
		{
			action(t);
			foreach (Transform c in t.children.ToArray()) Walk(c, action);
		}

		// Calls a script's own message method (Update, OnTriggerEnter ...); an exception is logged
		// and the frame goes on, as in the engine.
		internal static void Call(MonoBehaviour mb, string method, params object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), method, args.Length > 0);
			if (m == null) return;
			CallMethod(mb, m, args.Length > 0 ? args[0] : null);
		}

		internal static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			if (methods.TryGetValue((type, name, withArg), out MethodInfo found)) return found;
			MethodInfo zero = null, one = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name) continue;
					int n = m.GetParameters().Length;
					if (n == 0 && zero == null) zero = m;
					if (n == 1 && one == null) one = m;
				}
			}
			found = withArg ? (one ?? zero) : (zero ?? one);
			methods[(type, name, withArg)] = found;
			return found;
		}

		static void CallMethod(MonoBehaviour mb, MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 1 ? new[] { Convert(value, ps[0].ParameterType) } : null;
			try {
				object result = m.Invoke(mb, args);
				if (result is IEnumerator routine) StartCoroutine(mb, routine);
			} catch (TargetInvocationException e) {
				LogException(e.InnerException);
			}
		}

		static void LogException(Exception e)
		{
			Print(e.GetType().Name + ": " + e.Message);
		}

		internal static object Convert(object value, Type type)
		{
			if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value)) return value;
			if (value is IConvertible && (type.IsPrimitive || type == typeof(string))) return System.Convert.ChangeType(value, type);
			return value;
		}

		internal static void Send(IEnumerable<GameObject> targets, string method, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject go in targets) {
				// An inactive object gets no messages.
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray()) {
					if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
					MethodInfo m = FindMethod(mb.GetType(), method, hasValue);
					if (m == null) continue;
					received = true;
					CallMethod(mb, m, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}
		internal static List<GameObject> Tree(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			Walk(root.transform, t => { if (t.gameObject.activeInHierarchy) list.Add(t.gameObject); });
			return list;
		}
		internal static List<GameObject> Upwards(GameObject go)
		{
			List<GameObject> list = new List<GameObject>();
			for (Transform t = go.transform; t != null; t = t.parent) list.Add(t.gameObject);
			return list;
		}

		// ---- coroutines and timers ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = mb, routine = routine };
			if (routine == null) return co;
			if (!mb.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				return co;
			}
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		// Runs the coroutine up to its next yield and notes how long it waits.
		static void Advance(Coroutine co)
		{
			co.waitFrame = Time.frameCount + 1;
			bool more;
			try { more = co.routine.MoveNext(); } catch (Exception e) { LogException(e); more = false; }
			if (!more) { coroutines.Remove(co); return; }
			if (co.routine.Current is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray()) {
				if (!coroutines.Contains(co)) continue;
				if (co.owner.destroyed || co.owner.gameObject.destroyed) { coroutines.Remove(co); continue; }
				if (Time.frameCount < co.waitFrame || Time.time < co.waitUntil - 0.0001f) continue;
				Advance(co);
			}
		}

		// A deactivated object's scripts lose their coroutines, enabled or not.
		internal static void StopInactive() { coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy); }

		internal static void Invoke(MonoBehaviour mb, string method, float time)
		{
			invokes.Add((mb, method, Time.time + time));
		}
		static void RunInvokes()
		{
			foreach (var i in invokes.ToArray()) {
				if (Time.time < i.at - 0.0001f) continue;
				invokes.Remove(i);
				if (i.mb.destroyed || i.mb.gameObject.destroyed) continue;
				Call(i.mb, i.method);
			}
		}

		// ---- destroy ----
		internal static void QueueDestroy(Object o, float at) { destroys.Add((o, at)); }
		static void RunDestroys()
		{
			foreach (var d in destroys.ToArray()) {
				if (Time.time < d.at - 0.0001f) continue;
				destroys.Remove(d);
				if (d.obj.destroyed) continue;
				if (d.obj is GameObject go) {
					Print("destroyed: " + go.name);
					if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
					Kill(go);
				} else if (d.obj is Component c) {
					if (c is MonoBehaviour mb && mb.isActiveAndEnabled) Disabled(mb);
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				} else d.obj.destroyed = true;
			}
		}
		static void Kill(GameObject root)
		{
			Walk(root.transform, t => {
				GameObject go = t.gameObject;
				if (go.destroyed) return;
				foreach (Component c in go.components) if (c is MonoBehaviour mb && mb.isActiveAndEnabled && mb.awoken) Call(mb, "OnDisable");
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
				Scene.Remove(go);
			});
			coroutines.RemoveAll(c => c.owner.gameObject.destroyed);
		}

		// ---- instantiate: a deep copy of the object and its children ----
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(src, map);
			copy.name = src.name + "(Clone)";
			foreach (Object o in map.Values) if (o is Component c) Remap(c, map);
			copy.transform.position = position ?? src.transform.position;
			copy.transform.rotation = rotation ?? src.transform.rotation;
			Print("instantiated: " + copy.name);
			// Awake runs at once for an active copy, as in the engine.
			foreach (MonoBehaviour mb in copy.GetComponentsInChildren<MonoBehaviour>()) if (!mb.awoken) Awaken(mb);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(true) { name = src.name, tag = src.tag, layer = src.layer, activeFlag = src.activeFlag };
			map[src] = go;
			foreach (Component c in src.components) {
				if (c.destroyed) continue;
				Component cc = (Component)c.ShallowCopy();
				cc.OnCloned();
				if (cc is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
				go.Attach(cc);
				map[c] = cc;
			}
			Scene.Add(go);
			foreach (Transform child in src.transform.children) {
				GameObject cgo = CopyTree(child.gameObject, map);
				Vector3 lp = child.localPosition; Quaternion lr = child.localRotation;
				cgo.transform.SetParent(go.transform, false);
				cgo.transform.localPosition = lp; cgo.transform.localRotation = lr;
			}
			return go;
		}

		// Points the copy's references inside the copied tree at the copies.
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.Name == "pGameObject") continue;
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
					else if (v is Object[] arr) {
						Object[] na = (Object[])arr.Clone();
						for (int i = 0; i < na.Length; i++) if (na[i] != null && map.TryGetValue(na[i], out Object m)) na[i] = m;
						f.SetValue(c, na);
					}
				}
			}
		}
	}

	public static class Time
	{
		public static float time;
		public static int frameCount;
		public static float fixedDeltaTime = 0.02f;
		/// <summary>
		/// Always the fixed step in this stub, unlike Unity, where deltaTime is the length of the
		/// last frame and equals fixedDeltaTime only inside FixedUpdate.
		/// </summary>
		public static float deltaTime { get { return fixedDeltaTime; } }
	}

	public enum KeyCode { None, Space, UpArrow, DownArrow, RightArrow, LeftArrow, Alpha2, Alpha3, R, M, W, S, A, D }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static HashSet<string> held = new HashSet<string>(), now = new HashSet<string>(), before = new HashSet<string>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static Touch[] touches = new Touch[0];
		static GameObject mouseOver, lastOver, pressed;
		static bool mouseDown, lastDown;

		internal static void Reset()
		{
			held.Clear(); now.Clear(); before.Clear(); axes.Clear(); touches = new Touch[0];
			mouseOver = lastOver = pressed = null; mouseDown = lastDown = false;
		}
		internal static void SetKey(string key, bool down) { if (down) held.Add(key); else held.Remove(key); }
		internal static void SetAxis(string name, float v) { axes[name] = v; }
		internal static void SetTouches(Touch[] t) { touches = t; }
		internal static void SetMouse(GameObject over, bool down) { mouseOver = over; mouseDown = down; }
		internal static void BeginFrame()
		{
			before = now;
			now = new HashSet<string>(held);
		}

		// The pointer's messages, as the engine sends them to the object under it.
		internal static void SendMouse()
		{
			GameObject over = mouseOver != null && mouseOver.InScene ? mouseOver : null;
			if (over != lastOver) {
				if (lastOver != null && lastOver.InScene) lastOver.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
				if (over != null) over.SendMessage("OnMouseEnter", SendMessageOptions.DontRequireReceiver);
				lastOver = over;
			}
			if (mouseDown && !lastDown && over != null) { pressed = over; over.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver); }
			if (!mouseDown && lastDown && pressed != null) {
				if (pressed.InScene) pressed.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
				pressed = null;
			}
			lastDown = mouseDown;
		}

		static string Name(KeyCode key)
		{
			switch (key) {
				case KeyCode.UpArrow: return "up";
				case KeyCode.DownArrow: return "down";
				case KeyCode.RightArrow: return "right";
				case KeyCode.LeftArrow: return "left";
				case KeyCode.Alpha2: return "2";
				case KeyCode.Alpha3: return "3";
				default: return key.ToString().ToLowerInvariant();
			}
		}
		/// <summary>
		/// An unknown key name simply gives false in this stub, unlike Unity, which throws an
		/// ArgumentException for a key name it does not know.
		/// </summary>
		public static bool GetKey(string name) { return now.Contains(name); }
		public static bool GetKeyDown(string name) { return now.Contains(name) && !before.Contains(name); }
		public static bool GetKeyUp(string name) { return !now.Contains(name) && before.Contains(name); }
		public static bool GetKey(KeyCode key) { return GetKey(Name(key)); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Name(key)); }
		public static bool GetKeyUp(KeyCode key) { return GetKeyUp(Name(key)); }
		/// <summary>
		/// An axis that was never set gives 0 in this stub, unlike Unity, which throws an
		/// ArgumentException for an axis that is not set up in the input settings.
		/// </summary>
		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public static partial class Engine
	{
		public static void SetKey(string key, bool down) { Input.SetKey(key, down); }
		public static void SetAxis(string name, float v) { Input.SetAxis(name, v); }
		public static void SetTouches(params Touch[] touches) { Input.SetTouches(touches); }
		public static void SetMouse(GameObject over, bool down) { Input.SetMouse(over, down); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs live only in this in-memory dictionary and are lost when the process ends or
		/// Engine.Reset runs, unlike Unity, which keeps PlayerPrefs between runs.
		/// </summary>
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Application
	{
		public static void LoadLevel(int index) { Engine.RequestLevel(index); }
		public static int loadedLevel { get { return Engine.LoadedLevel; } }
		/// <summary>
		/// Only prints a line and raises a flag for the host in this stub, unlike Unity, which
		/// shuts down the running player.
		/// </summary>
		public static void Quit() { Engine.Print("application: quit"); Engine.QuitRequested = true; }
		/// <summary>
		/// Only prints the URL in this stub, unlike Unity, which hands the URL to the system to
		/// open.
		/// </summary>
		public static void OpenURL(string url) { Engine.Print("open url: " + url); }
	}

	public static class QualitySettings
	{
		/// <summary>
		/// The level and applyExpensiveChanges are only printed or ignored in this stub, unlike
		/// Unity, which switches the active quality settings.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { Engine.Print("quality: " + index); }
	}

	public static class RenderSettings
	{
		/// <summary>
		/// A plain field that nothing here reads, so setting it changes no rendering, unlike Unity,
		/// where it turns scene fog on or off.
		/// </summary>
		public static bool fog;
	}

	public static class SystemInfo
	{
		public static int processorCount { get { return Environment.ProcessorCount; } }
	}
}
