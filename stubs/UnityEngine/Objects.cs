// Stand-in for the Unity engine (it can't be had here): objects, components, transforms and
// behaviours, as the game's scripts use them. Engine runs them frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class HideInInspector : Attribute { }

	public class Object
	{
		internal static int lastId;
		internal int id = ++lastId;
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Unity's ToString puts the type in brackets after the name; this one gives the name
		/// alone.
		/// </summary>
		public override string ToString() { return name; }

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) { Engine.destroying.Add(obj); }

		// Clones the original's object with its children and components, points references inside
		// the clone at the clone's own parts, and returns the clone's part of the original's type.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var clones = new Dictionary<Object, Object>();
			GameObject clone = source.Clone(null, clones);
			foreach (Object copy in clones.Values)
				for (Type type = copy.GetType(); type != typeof(Object); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						// Only fields that hold an Object directly are pointed at the clone's
						// parts. Unity also remaps references kept in serialized arrays and lists,
						// which here still point into the original.
						Object value = field.GetValue(copy) as Object, mapped;
						if ((object)value != null && clones.TryGetValue(value, out mapped)) field.SetValue(copy, mapped);
					}
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clones[original];
		}

		// The object stays when a level loads.
		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject g in Engine.Objects)
				foreach (Component c in g.components)
					if (type.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool activeSelf = true, kept;
		internal List<Component> components = new List<Component>();

		public Transform transform { get; private set; }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		// A new object is in the scene; Engine.MakePrefab takes it out.
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T) return (T)c;
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray();
		}

		public static GameObject Find(string name)
		{
			// Unity's Find also accepts a slash-separated hierarchy path; here such a path matches
			// only an object that bears that exact name.
			return Engine.Objects.Find(g => g.name == name);
		}

		public static GameObject FindWithTag(string tag)
		{
			// A tag that is not defined gives null here, unlike Unity, which throws.
			return Engine.Objects.Find(g => g.tag == tag);
		}

		public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Send(methodName, null) && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		// Calls the method of that name, private ones too, on every behaviour of the object.
		internal bool Send(string methodName, object value)
		{
			bool found = false;
			foreach (Component c in components.ToArray())
			{
				MethodInfo method = c is MonoBehaviour ? Engine.Method(c.GetType(), methodName) : null;
				if (method == null) continue;
				found = true;
				Engine.Call(c, method, value);
			}
			return found;
		}

		internal GameObject Clone(Transform parent, Dictionary<Object, Object> clones)
		{
			var copy = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
			clones[this] = copy;
			clones[transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components)
			{
				if (c == transform) continue;
				Component k = c.Copy();
				k.gameObject = copy;
				var behaviour = k as Behaviour;
				if (behaviour != null) behaviour.started = false;
				copy.components.Add(k);
				clones[c] = k;
			}
			foreach (Transform child in transform.children)
				child.gameObject.Clone(copy.transform, clones);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage(methodName, options);
		}

		internal Component Copy()
		{
			// Copies every field, private and unserialized ones too; Unity's Instantiate copies
			// only serialized fields and leaves the rest at their initial values.
			var copy = (Component)MemberwiseClone();
			copy.id = ++lastId;
			return copy;
		}
	}

	// Children move, turn and flip with their parent. Setting parent keeps the local values.
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// Unity's setter keeps the world position, rotation and scale instead, so here the
				// object moves with its new parent's placement.
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 s = lossyScale, local = Quaternion.Inverse(rotation) * (point - position);
			return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
		}

		// In the object's own space, which its scale does not stretch.
		public void Translate(Vector3 translation) { position += rotation * translation; }

		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }

		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour
	{
		// Runs to the first yield at once.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine { owner = this, routine = routine, frame = Engine.frameCount };
			Engine.Step(coroutine);
			if (!coroutine.done) Engine.coroutines.Add(coroutine);
			return coroutine;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Engine.Call(this, Engine.Method(GetType(), methodName), null));
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invoke { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal float resumeAt;
		internal int frame;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
