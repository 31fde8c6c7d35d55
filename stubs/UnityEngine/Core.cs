// Stand-in for the Unity engine: objects, game objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored here, so adding a script adds nothing else; Unity's AddComponent
		/// also adds each component that a script requires.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	public class Object
	{
		string pName = "";
		internal bool destroyed;

		public virtual string name { get { return pName; } set { pName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && IsNull(this)); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object o) { Destroy(o, 0f); }
		public static void Destroy(Object o, float t) { if (!IsNull(o)) Engine.QueueDestroy(o, Time.time + t); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Clone(original, position, rotation); }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool activeFlag = true, keep, prefab;
		internal List<Component> components = new List<Component>();
		Transform pTransform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			pTransform = new Transform();
			Attach(pTransform);
			Engine.Scene.Add(this);
		}
		internal GameObject(bool bare) { }

		public Transform transform { get { return pTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy { get { return activeFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		internal bool InScene { get { return !prefab && !destroyed; } }

		public void SetActive(bool value)
		{
			if (activeFlag == value) return;
			List<MonoBehaviour> before = Engine.ScriptsIn(this, true);
			activeFlag = value;
			if (!value) { foreach (MonoBehaviour mb in before) Engine.Disabled(mb); Engine.StopInactive(); }
			else foreach (MonoBehaviour mb in Engine.ScriptsIn(this, true)) Engine.Enabled(mb);
		}

		internal void Attach(Component c)
		{
			c.pGameObject = this;
			if (c is Transform t) pTransform = t;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			c.OnAdded();
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components) if (!c.destroyed && c is T t) list.Add(t);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}
		public Component GetComponentInChildren(Type type)
		{
			Component found = null;
			Engine.Walk(transform, t => { if (found == null && t.gameObject.activeInHierarchy) found = t.gameObject.GetComponent(type); });
			return found;
		}
		public T[] GetComponentsInChildren<T>()
		{
			List<T> list = new List<T>();
			Engine.Walk(transform, t => { if (t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.GetComponents<T>()); });
			return list.ToArray();
		}

		public void SendMessage(string method) { Engine.Send(new[] { this }, method, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value) { Engine.Send(new[] { this }, method, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, SendMessageOptions options) { Engine.Send(new[] { this }, method, null, false, options); }
		public void SendMessage(string method, object value, SendMessageOptions options) { Engine.Send(new[] { this }, method, value, true, options); }
		public void BroadcastMessage(string method) { Engine.Send(Engine.Tree(this), method, null, false, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string method, object value) { Engine.Send(Engine.Tree(this), method, value, true, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string method, SendMessageOptions options) { Engine.Send(Engine.Tree(this), method, null, false, options); }
		public void BroadcastMessage(string method, object value, SendMessageOptions options) { Engine.Send(Engine.Tree(this), method, value, true, options); }
		public void SendMessageUpwards(string method, object value) { Engine.Send(Engine.Upwards(this), method, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string method, object value, SendMessageOptions options) { Engine.Send(Engine.Upwards(this), method, value, true, options); }

		/// <summary>
		/// A name with slashes is matched whole here, while Unity reads it as a path down the
		/// hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.Scene.ToArray()) if (go.InScene && go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Engine.Scene.ToArray()) if (go.InScene && go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject pGameObject;

		public GameObject gameObject { get { return pGameObject; } }
		public Transform transform { get { return pGameObject.transform; } }
		public override string name { get { return pGameObject.name; } set { pGameObject.name = value; } }
		public string tag { get { return pGameObject.tag; } set { pGameObject.tag = value; } }

		internal virtual void OnAdded() { }
		// Called on the copy after Instantiate, to copy the component's own inner state.
		internal virtual void OnCloned() { }

		public T GetComponent<T>() { return pGameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return pGameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return pGameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return pGameObject.GetComponentInChildren<T>(); }
		public Component GetComponentInChildren(Type type) { return pGameObject.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T>() { return pGameObject.GetComponentsInChildren<T>(); }

		public void SendMessage(string method) { pGameObject.SendMessage(method); }
		public void SendMessage(string method, object value) { pGameObject.SendMessage(method, value); }
		public void SendMessage(string method, SendMessageOptions options) { pGameObject.SendMessage(method, options); }
		public void SendMessage(string method, object value, SendMessageOptions options) { pGameObject.SendMessage(method, value, options); }
		public void BroadcastMessage(string method) { pGameObject.BroadcastMessage(method); }
		public void BroadcastMessage(string method, object value) { pGameObject.BroadcastMessage(method, value); }
		public void BroadcastMessage(string method, SendMessageOptions options) { pGameObject.BroadcastMessage(method, options); }
		public void BroadcastMessage(string method, object value, SendMessageOptions options) { pGameObject.BroadcastMessage(method, value, options); }
		public void SendMessageUpwards(string method, object value) { pGameObject.SendMessageUpwards(method, value); }
		public void SendMessageUpwards(string method, object value, SendMessageOptions options) { pGameObject.SendMessageUpwards(method, value, options); }
	}

	public class Behaviour : Component
	{
		bool pEnabled = true;
		public bool enabled
		{
			get { return pEnabled; }
			set
			{
				if (pEnabled == value) return;
				pEnabled = value;
				if (this is MonoBehaviour mb && gameObject.activeInHierarchy) {
					if (value) Engine.Enabled(mb); else Engine.Disabled(mb);
				}
			}
		}
		public bool isActiveAndEnabled { get { return pEnabled && gameObject.activeInHierarchy; } }
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float waitUntil;
		internal int waitFrame;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void Invoke(string method, float time) { Engine.Invoke(this, method, time); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		Transform pParent;
		internal List<Transform> children = new List<Transform>();
		Vector3 pLocalPosition = Vector3.zero;
		Quaternion pLocalRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal override void OnCloned() { children = new List<Transform>(); pParent = null; }

		public Transform parent
		{
			get { return pParent; }
			set { SetParent(value, true); }
		}
		/// <summary>
		/// Only world position and rotation are kept here; with worldPositionStays, Unity also
		/// changes localScale to keep the world scale.
		/// </summary>
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position; Quaternion rot = rotation;
			if (pParent != null) pParent.children.Remove(this);
			pParent = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) { position = pos; rotation = rot; }
		}
		public Transform root { get { return pParent == null ? this : pParent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public void DetachChildren() { foreach (Transform c in children.ToArray()) c.parent = null; }
		/// <summary>
		/// Only direct children with exactly this name are matched here; Unity also accepts a
		/// slash-separated path that reaches deeper descendants.
		/// </summary>
		public Transform Find(string name)
		{
			foreach (Transform c in children) if (c.name == name) return c;
			return null;
		}
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 lossyScale { get { return pParent == null ? localScale : Vector3.Scale(pParent.lossyScale, localScale); } }
		public Vector3 localPosition { get { return pLocalPosition; } set { pLocalPosition = value; } }
		public Quaternion localRotation { get { return pLocalRotation; } set { pLocalRotation = value.normalized; } }
		public Vector3 position
		{
			get { return pParent == null ? pLocalPosition : pParent.TransformPoint(pLocalPosition); }
			set { pLocalPosition = pParent == null ? value : pParent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return pParent == null ? pLocalRotation : pParent.rotation * pLocalRotation; }
			set { localRotation = pParent == null ? value : Quaternion.Inverse(pParent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return pLocalRotation.eulerAngles; } set { pLocalRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.Euler(eulers);
			else rotation = Quaternion.Euler(eulers) * rotation;
		}
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		public void Rotate(float x, float y, float z, Space relativeTo) { Rotate(new Vector3(x, y, z), relativeTo); }
		public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
			else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}
		public void Translate(Vector3 t) { Translate(t, Space.Self); }
		public void Translate(Vector3 t, Space relativeTo) { position += relativeTo == Space.Self ? TransformDirection(t) : t; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }
		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Vector3 target) { LookAt(target, Vector3.up); }
		public void LookAt(Vector3 target, Vector3 worldUp)
		{
			Vector3 d = target - position;
			if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d, worldUp);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Engine.Print("Error: " + message); }
		// Draws in the editor only: nothing here.
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}
}
