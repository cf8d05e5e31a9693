// Stand-in for the Unity engine's object model: Object (destroy, instantiate, find), GameObject,
// Component, Behaviour, MonoBehaviour, Transform, and the script attributes. A destroyed object
// compares equal to null; Instantiate deep-copies a hierarchy and points inner references at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

#pragma warning disable 660, 661
public class Object {
	internal bool destroyed;
	string objectName = "";

	public virtual string name { get { return objectName; } set { objectName = value; } }

	static bool Alive (Object o) { return (object)o != null && !o.destroyed; }
	public static implicit operator bool (Object o) { return Alive(o); }
	public static bool operator == (Object a, Object b) {
		if ((object)a == (object)b) return true;
		if ((object)b == null) return !Alive(a);
		if ((object)a == null) return !Alive(b);
		return false;
	}
	public static bool operator != (Object a, Object b) { return !(a == b); }
	public override string ToString () { return name + " (" + GetType().Name + ")"; }

	public static void Destroy (Object obj) { Destroy(obj, 0f); }
	public static void Destroy (Object obj, float t) {
		if (Alive(obj)) Host.pendingDestroys.Add(new KeyValuePair<Object, double>(obj, Host.now + t));
	}
	public static void DontDestroyOnLoad (Object target) {
		GameObject go = target as GameObject ?? (target as Component).gameObject;
		go.keepOnLoad = true;
	}

	public static Object FindObjectOfType (Type type) {
		Object[] all = FindObjectsOfType(type);
		return all.Length > 0 ? all[0] : null;
	}
	public static Object[] FindObjectsOfType (Type type) {
		List<Object> found = new List<Object>();
		foreach (GameObject go in Host.objects.ToArray()) {
			if (!go.activeInHierarchy) continue;
			if (type.IsInstanceOfType(go)) found.Add(go);
			foreach (Component c in go.components)
				if (type.IsInstanceOfType(c)) found.Add(c);
		}
		return found.ToArray();
	}

	public static Object Instantiate (Object original) { return Clone(original, false, Vector3.zero, Quaternion.identity); }
	public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }

	static Object Clone (Object original, bool placed, Vector3 position, Quaternion rotation) {
		if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
		GameObject source = original as GameObject ?? ((Component)original).gameObject;
		Dictionary<Object, Object> map = new Dictionary<Object, Object>();
		Host.deferAwake++;
		try {
			GameObject copy = CopyTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = placed ? position : source.transform.position;
			copy.transform.localRotation = placed ? rotation : source.transform.rotation;
		} finally {
			Host.deferAwake--;
		}
		Host.RunPendingAwakes();
		return map[original];
	}

	static GameObject CopyTree (GameObject source, Transform parent, Dictionary<Object, Object> map) {
		GameObject copy = new GameObject(source.name);
		copy.tag = source.tag;
		copy.self = source.self;
		map[source] = copy;
		if (parent != null) copy.transform.Attach(parent);
		foreach (Component c in source.components)
			map[c] = c is Transform ? copy.transform : copy.AddComponentOnly(c.GetType());
		foreach (Transform child in source.transform.children)
			CopyTree(child.gameObject, copy.transform, map);
		return copy;
	}

	static void CopyFields (Object from, Object to, Dictionary<Object, Object> map) {
		// Copies every instance field except those marked NonSerialized and delegates, private
		// ones included. Unity's Instantiate copies only serialized fields (public or marked
		// SerializeField), so private state that Unity would leave at its default is carried into
		// the copy here.
		for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
					f.SetValue(to, MapValue(f.GetValue(from), map));
	}

	static object MapValue (object value, Dictionary<Object, Object> map) {
		Object o = value as Object;
		if ((object)o != null && map.ContainsKey(o)) return map[o];
		Array array = value as Array;
		if (array != null) {
			Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
			for (int i = 0; i < array.Length; i++) copy.SetValue(MapValue(array.GetValue(i), map), i);
			return copy;
		}
		if (value is IList && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
			IList copy = (IList)Activator.CreateInstance(value.GetType());
			foreach (object item in (IList)value) copy.Add(MapValue(item, map));
			return copy;
		}
		// Any other reference, such as an instance of a plain serializable class, ends up shared
		// by the original and the copy. Unity serializes such fields by value, so its copy gets an
		// instance of its own.
		return value;
	}
}
#pragma warning restore 660, 661

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public sealed class GameObject : Object {
	internal List<Component> components = new List<Component>();
	internal bool isAsset, keepOnLoad, self = true;
	public string tag = "Untagged";
	public Transform transform { get; private set; }

	public GameObject (string name, params Type[] types) {
		this.name = name;
		isAsset = Host.assetDepth > 0;
		if (!isAsset) Host.objects.Add(this);
		transform = (Transform)AddComponentOnly(typeof(Transform));
		foreach (Type t in types) AddComponent(t);
	}

	public bool activeSelf { get { return self; } }
	public bool activeInHierarchy { get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
	public bool active { set { SetActive(value); } }

	public void SetActive (bool value) {
		if (self == value) return;
		bool was = activeInHierarchy;
		self = value;
		if (was != activeInHierarchy) Host.ActivationChanged(this);
	}
	public void SetActiveRecursively (bool state) {
		foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
		SetActive(state);
	}

	public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }
	public Component AddComponent (Type type) {
		foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			if (GetComponent(r.m_Type0) == null && !r.m_Type0.IsAbstract) AddComponent(r.m_Type0);
		return AddComponentOnly(type);
	}
	internal Component AddComponentOnly (Type type) {
		Component c = (Component)Activator.CreateInstance(type, true);
		c.go = this;
		components.Add(c);
		MonoBehaviour mb = c as MonoBehaviour;
		if (mb != null && !isAsset) {
			Host.behaviours.Add(mb);
			if (Host.deferAwake > 0) Host.pendingAwakes.Add(mb);
			else if (activeInHierarchy) Host.Awake(mb);
		}
		return c;
	}

	public T GetComponent<T> () { return (T)(object)GetComponent(typeof(T)); }
	public Component GetComponent (Type type) {
		foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
		return null;
	}
	public Component GetComponent (string type) {
		foreach (Component c in components) if (c.GetType().Name == type) return c;
		return null;
	}
	public T[] GetComponents<T> () {
		List<T> list = new List<T>();
		foreach (Component c in components) if (c is T) list.Add((T)(object)c);
		return list.ToArray();
	}
	public T GetComponentInChildren<T> () {
		T[] all = GetComponentsInChildren<T>();
		return all.Length > 0 ? all[0] : default(T);
	}
	public T[] GetComponentsInChildren<T> () { return GetComponentsInChildren<T>(false); }
	public T[] GetComponentsInChildren<T> (bool includeInactive) {
		List<T> list = new List<T>();
		Collect(list, includeInactive);
		return list.ToArray();
	}
	void Collect<T> (List<T> list, bool includeInactive) {
		if (!includeInactive && !activeInHierarchy) return;
		foreach (Component c in components) if (c is T) list.Add((T)(object)c);
		foreach (Transform child in transform.children) child.gameObject.Collect(list, includeInactive);
	}

	public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
		Deliver(new List<GameObject> { this }, methodName, value, options);
	}
	public void SendMessageUpwards (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
		List<GameObject> targets = new List<GameObject>();
		for (Transform t = transform; t != null; t = t.parent) targets.Add(t.gameObject);
		Deliver(targets, methodName, value, options);
	}
	static void Deliver (List<GameObject> targets, string methodName, object value, SendMessageOptions options) {
		bool received = false;
		// Messages reach every live MonoBehaviour on the targets even when the object is inactive
		// in the hierarchy. Unity sends no messages to inactive objects.
		foreach (GameObject go in targets)
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && Host.Method(c.GetType(), methodName, value != null) != null) {
					received = true;
					Host.Call(c, methodName, value);
				}
		if (!received && options == SendMessageOptions.RequireReceiver)
			Debug.LogError("SendMessage " + methodName + " has no receiver!");
	}

	public static GameObject Find (string name) {
		string[] path = name.TrimStart('/').Split(new char[] { '/' }, 2);
		foreach (GameObject go in Host.objects.ToArray()) {
			if (go.name != path[0] || !go.activeInHierarchy) continue;
			if (path.Length == 1) return go;
			Transform t = go.transform.Find(path[1]);
			if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
		}
		return null;
	}
	public static GameObject[] FindGameObjectsWithTag (string tag) {
		// A tag that was never defined just matches nothing here and gives an empty array, unlike
		// Unity, which throws for an undefined tag.
		return Host.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
	}
	/// <summary>
	/// As in FindGameObjectsWithTag, an undefined tag gives null here instead of the exception
	/// Unity raises.
	/// </summary>
	public static GameObject FindGameObjectWithTag (string tag) {
		GameObject[] all = FindGameObjectsWithTag(tag);
		return all.Length > 0 ? all[0] : null;
	}

	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public Collider collider { get { return GetComponent<Collider>(); } }
	public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	public Camera camera { get { return GetComponent<Camera>(); } }
	public Animation animation { get { return GetComponent<Animation>(); } }
	public AudioSource audio { get { return GetComponent<AudioSource>(); } }
}

public class Component : Object {
	internal GameObject go;
	public GameObject gameObject { get { return go; } }
	public Transform transform { get { return go.transform; } }
	public override string name { get { return go.name; } set { go.name = value; } }
	public string tag { get { return go.tag; } set { go.tag = value; } }

	public Renderer renderer { get { return go.renderer; } }
	public Collider collider { get { return go.collider; } }
	public Rigidbody rigidbody { get { return go.rigidbody; } }
	public Camera camera { get { return go.camera; } }
	public Animation animation { get { return go.animation; } }
	public AudioSource audio { get { return go.audio; } }

	public T GetComponent<T> () { return go.GetComponent<T>(); }
	public T[] GetComponentsInChildren<T> () { return go.GetComponentsInChildren<T>(); }
	public T[] GetComponentsInChildren<T> (bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }

	public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
}

public class Behaviour : Component {
	/// <summary>
	/// This is a plain field, so changing it calls no OnEnable or OnDisable, unlike Unity's enabled
	/// property.
	/// </summary>
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	[NonSerialized] internal bool awoken, started;

	public static void print (object message) { Debug.Log(message); }

	public Coroutine StartCoroutine (IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }
	public Coroutine StartCoroutine (string methodName) { return StartCoroutine(methodName, null); }
	public Coroutine StartCoroutine (string methodName, object value) {
		IEnumerator routine = Host.Call(this, methodName, value) as IEnumerator;
		return routine == null ? null : Host.StartCoroutine(this, routine, methodName);
	}
	public void StopCoroutine (string methodName) {
		foreach (Coroutine c in Host.routines) if (c.owner == this && c.name == methodName) c.done = true;
	}
	public void StopAllCoroutines () { Host.StopRoutines(this); }

	public void Invoke (string methodName, float time) {
		Host.invokes.Add(new Host.Invocation { owner = this, name = methodName, at = Host.now + time });
	}
	public void CancelInvoke () { Host.invokes.RemoveAll(i => i.owner == this); }
	public void CancelInvoke (string methodName) { Host.invokes.RemoveAll(i => i.owner == this && i.name == methodName); }
}

public class Transform : Component, IEnumerable {
	[NonSerialized] Transform parentTransform;
	[NonSerialized] internal List<Transform> children = new List<Transform>();
	Vector3 localPos;
	Quaternion localRot = Quaternion.identity;
	Vector3 localScl = Vector3.one;

	public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
	public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
	public Vector3 localScale { get { return localScl; } set { localScl = value; } }

	public Transform parent {
		get { return parentTransform; }
		set {
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			Attach(value);
			position = pos;
			rotation = rot;
			Vector3 above = value == null ? Vector3.one : value.lossyScale;
			localScale = new Vector3(Divide(scale.x, above.x), Divide(scale.y, above.y), Divide(scale.z, above.z));
		}
	}
	internal void Attach (Transform value) {
		if (parentTransform != null) parentTransform.children.Remove(this);
		parentTransform = value;
		if (value != null) value.children.Add(this);
	}
	static float Divide (float a, float b) { return b == 0f ? 0f : a / b; }

	public Vector3 position {
		get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
		set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
	}
	public Quaternion rotation {
		get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
		set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
	}
	public Vector3 lossyScale { get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); } }
	public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
	public Vector3 localEulerAngles { set { localRot = Quaternion.Euler(value); } }
	public Vector3 forward { get { return rotation * Vector3.forward; } }
	public Vector3 up { get { return rotation * Vector3.up; } }

	public Vector3 TransformPoint (Vector3 p) {
		Vector3 q = localPos + localRot * Vector3.Scale(localScl, p);
		return parentTransform == null ? q : parentTransform.TransformPoint(q);
	}
	public Vector3 InverseTransformPoint (Vector3 p) {
		Vector3 q = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
		Vector3 v = Quaternion.Inverse(localRot) * (q - localPos);
		return new Vector3(Divide(v.x, localScl.x), Divide(v.y, localScl.y), Divide(v.z, localScl.z));
	}
	public Vector3 TransformDirection (Vector3 d) { return rotation * d; }

	public void Translate (float x, float y, float z) { position += TransformDirection(new Vector3(x, y, z)); }
	public void Rotate (Vector3 eulerAngles) { localRot = localRot * Quaternion.Euler(eulerAngles); }

	public Transform FindChild (string name) { return Find(name); }
	public Transform Find (string name) {
		Transform t = this;
		foreach (string part in name.Split('/')) {
			t = t.children.Find(c => c.name == part);
			if (t == null) return null;
		}
		return t;
	}
	public IEnumerator GetEnumerator () { return children.ToArray().GetEnumerator(); }
}

public class YieldInstruction {}
public sealed class WaitForSeconds : YieldInstruction {
	internal float seconds;
	public WaitForSeconds (float seconds) { this.seconds = seconds; }
}
public sealed class WaitForFixedUpdate : YieldInstruction {}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute {
	public Type m_Type0;
	public RequireComponent (Type requiredComponent) { m_Type0 = requiredComponent; }
}
public sealed class ExecuteInEditMode : Attribute {}
[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute {}
}
