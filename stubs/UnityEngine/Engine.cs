// Stand-in for the Unity engine (it can't be had here): the frame loop, plain 2D physics and the
// scene registry. The host (example/ and the tests) registers scene builders, loads the first scene,
// feeds input and runs frames; it renders nothing.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	// Pairs of layers whose colliders pass through each other, as the project's settings say.
	public static class Physics2D
	{
		static HashSet<(int, int)> ignored = new HashSet<(int, int)>();

		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
			ignored.Add((layer1, layer2));
			ignored.Add((layer2, layer1));
		}

		internal static bool Ignores(Collider2D a, Collider2D b) { return ignored.Contains((a.gameObject.layer, b.gameObject.layer)); }
	}

	public static class Engine
	{
		public static float frameStep = 0.02f;
		public static bool quit;
		public static int frameCount;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroying = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invoke> invokes = new List<Invoke>();
		internal static string pendingLevel;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal class Invoke
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float next, rate;
		}

		// The active objects of the scene; prefabs are not among them.
		public static List<GameObject> Objects { get { return objects.FindAll(g => g.activeInHierarchy); } }

		public static void Register(string scene, Action build) { scenes[scene] = build; }

		// Every scene object but those kept goes, and the builder registered under that name runs.
		public static void Load(string scene)
		{
			Sweep();
			foreach (GameObject g in objects.ToArray())
				if (!g.kept) Kill(g, false);
			// Coroutines are dropped for kept objects as well; in Unity, coroutines on an object
			// kept with DontDestroyOnLoad go on running after a load.
			coroutines.Clear();
			invokes.Clear();
			touching.Clear();
			pendingLevel = null;
			Application.loadedLevelName = scene;
			scenes[scene]();
		}

		public static void MakePrefab(GameObject prefab)
		{
			objects.Remove(prefab);
			foreach (Transform child in prefab.transform.children) MakePrefab(child.gameObject);
		}

		// Sends OnMouseDown to the active object of that name, or else clicks the GUI button with
		// that text in the next frame.
		public static void Click(string name)
		{
			GameObject target = GameObject.Find(name);
			if (target != null) target.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			else GUI.clicked = name;
		}

		public static void Frame()
		{
			frameCount++;
			Time.deltaTime = frameStep * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && Runs(b))
				{
					b.started = true;
					Message(b, "Start");
				}
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && Runs(b)) Message(b, "Update");
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
				else if (c.frame < frameCount && Ready(c)) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (Invoke i in invokes.ToArray())
				if (Time.time >= i.next && Runs(i.owner))
				{
					i.next += i.rate;
					Message(i.owner, i.method);
				}
			invokes.RemoveAll(i => i.owner.destroyed);
			// Physics runs here once a frame, after Update and coroutines, with the frame's own
			// time; Unity steps physics at a fixed interval before Update and sends contact
			// messages there.
			Simulate2D(Time.deltaTime);
			GUI.drawing = new List<string>();
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && Runs(b)) Message(b, "OnGUI");
			GUI.shown = GUI.drawing;
			GUI.clicked = null;
			Input.EndFrame();
			Sweep();
			if (pendingLevel != null) Load(pendingLevel);
		}

		static List<MonoBehaviour> Behaviours()
		{
			var found = new List<MonoBehaviour>();
			foreach (GameObject g in Objects) found.AddRange(g.GetComponents<MonoBehaviour>());
			return found;
		}

		static bool Runs(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		// What Destroy was given goes now.
		static void Sweep()
		{
			foreach (Object o in destroying.ToArray()) Kill(o, true);
			destroying.Clear();
		}

		static void Kill(Object o, bool detach)
		{
			o.destroyed = true;
			var component = o as Component;
			if ((object)component != null)
			{
				component.gameObject.components.Remove(component);
				return;
			}
			var g = (GameObject)o;
			objects.Remove(g);
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform child in g.transform.children) Kill(child.gameObject, false);
			if (detach && g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
		}

		internal static MethodInfo Method(Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
					m => m.Name == name && m.GetParameters().Length <= 1);
			return methods[(type, name)] = found;
		}

		internal static object Call(object target, MethodInfo method, object value)
		{
			try
			{
				return method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		static void Message(MonoBehaviour b, string name)
		{
			MethodInfo method = Method(b.GetType(), name);
			if (method != null) Call(b, method, null);
		}

		internal static void Step(Coroutine c)
		{
			if (!c.routine.MoveNext())
			{
				c.done = true;
				return;
			}
			c.wait = c.routine.Current;
			var seconds = c.wait as WaitForSeconds;
			if (seconds != null) c.resumeAt = Time.time + seconds.seconds;
		}

		// yield null waits a frame, WaitForSeconds scaled time, a WWW until its answer is in.
		static bool Ready(Coroutine c)
		{
			if (c.wait is WaitForSeconds) return Time.time >= c.resumeAt;
			var www = c.wait as WWW;
			if (www != null) www.Wait();
			return true;
		}

		// Moves the bodies, rests falling ones on solid colliders, then tells both sides of each
		// pair of colliders that has just begun to touch.
		static void Simulate2D(float dt)
		{
			if (dt <= 0) return;
			List<GameObject> active = Objects;
			var colliders = new List<Collider2D>();
			foreach (GameObject g in active)
				if (!destroying.Contains(g)) colliders.AddRange(Array.FindAll(g.GetComponents<Collider2D>(), c => c.enabled));
			foreach (GameObject g in active)
			{
				Rigidbody2D body = g.GetComponent<Rigidbody2D>();
				if (body == null) continue;
				if (!body.isKinematic)
				{
					// Gravity is a fixed -9.81 and force counts as if mass were 1; Unity uses
					// Physics2D.gravity times gravityScale and divides force by mass.
					body.velocity = body.velocity + (body.force + Vector2.up * -9.81f) * dt;
					g.transform.position += (Vector3)(body.velocity * dt);
					Collider2D own = colliders.Find(c => c.gameObject == g && !c.isTrigger);
					// Only a falling body is moved, up onto a solid collider below it; Unity's
					// solver also separates bodies sideways and from below.
					if (own != null && body.velocity.y <= 0)
						foreach (Collider2D other in colliders)
							if (other.gameObject != g && !other.isTrigger && !Physics2D.Ignores(own, other) && own.Overlaps(other, false) && own.center.y > other.center.y)
							{
								g.transform.position += Vector3.up * (other.center.y + other.half.y - own.center.y + own.half.y);
								body.velocity = new Vector2(body.velocity.x, 0);
							}
				}
				body.force = Vector2.zero;
			}
			var now = new HashSet<(Collider2D, Collider2D)>();
			var begun = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || Physics2D.Ignores(a, b) || !a.Overlaps(b, true)) continue;
					var pair = a.id < b.id ? (a, b) : (b, a);
					now.Add(pair);
					if (!touching.Contains(pair)) begun.Add(pair);
				}
			touching = now;
			foreach (var (a, b) in begun)
			{
				if (destroying.Contains(a.gameObject) || destroying.Contains(b.gameObject)) continue;
				// Messages go to any pair that begins to touch, with or without a Rigidbody2D;
				// Unity sends them only when at least one of the two has a Rigidbody2D.
				if (a.isTrigger || b.isTrigger)
				{
					a.gameObject.Send("OnTriggerEnter2D", b);
					b.gameObject.Send("OnTriggerEnter2D", a);
				}
				else
				{
					a.gameObject.Send("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
					b.gameObject.Send("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
				}
			}
		}
	}
}
