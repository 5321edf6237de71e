// Stand-in for the Unity player loop: the frames that Unity would run. Not a Unity API.
// The player (or a test) steps frames with Engine.Step; each frame delivers Start and Update,
// resumes coroutines and Invoke calls, fires OnTriggerEnter2D for newly overlapping 2D boxes,
// and at its end carries out Destroy and a scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace StandIn
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;

		internal static bool BuildingAsset;
		internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<UnityEngine.Object> pendingDestroy = new List<UnityEngine.Object>();
		static readonly HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
		static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
		static string pendingScene;

		/// <summary>Exceptions thrown by game code during frames (Unity logs them and goes on).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		/// <summary>Called with a scene's name after SceneManager.LoadScene has cleared the old one.</summary>
		public static Action<string> SceneLoader;

		public static int Frame { get; private set; }

		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due;
		}

		internal static void Register(GameObject go)
		{
			sceneObjects.Add(go);
		}

		/// <summary>Every live GameObject of the scene, in creation order.</summary>
		public static IEnumerable<GameObject> Objects()
		{
			foreach (GameObject go in sceneObjects.ToArray())
			{
				if (!go.destroyed) yield return go;
			}
		}

		/// <summary>
		/// Each frame delivers only Awake on activation, Start, Update, coroutines, Invoke and
		/// OnTriggerEnter2D. Unlike Unity, OnEnable, OnDisable, FixedUpdate and LateUpdate are
		/// never called.
		/// </summary>
		public static void Step(float dt = FrameTime)
		{
			Frame++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;

			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in sceneObjects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled) live.Add(mb);
				}
			}
			foreach (MonoBehaviour mb in live)
			{
				if (!mb.started && Alive(mb))
				{
					mb.started = true;
					CallByName(mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in live)
			{
				if (mb.started && Alive(mb)) CallByName(mb, "Update");
			}
			RunCoroutines();
			RunInvokes();
			RunTriggers();
			Input.EndFrame();
			EndOfFrame();
		}

		static bool Alive(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		// ---- messages by name ----

		static MethodInfo FindMethod(Type type, string name)
		{
			if (methodCache.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == 0)
					{
						found = m;
						break;
					}
				}
				if (found != null) break;
			}
			methodCache[(type, name)] = found;
			return found;
		}

		internal static bool CallByName(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m;
			if (args.Length == 0)
			{
				m = FindMethod(mb.GetType(), name);
			}
			else
			{
				m = null;
				for (Type t = mb.GetType(); t != null && m == null; t = t.BaseType)
				{
					foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (c.Name == name && c.GetParameters().Length == args.Length) m = c;
					}
				}
			}
			if (m == null) return false;
			try
			{
				m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException ?? e);
			}
			return true;
		}

		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogError(e.ToString());
		}

		internal static void Awaken(Component c)
		{
			if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed)
			{
				mb.awoken = true;
				CallByName(mb, "Awake");
			}
		}

		internal static void OnActivated(GameObject go)
		{
			if (go.isAsset || go.destroyed) return;
			go.everActive = true;
			foreach (Component c in go.components.ToArray()) Awaken(c);
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeSelf) OnActivated(child.gameObject);
			}
		}

		internal static void OnDeactivated(GameObject go)
		{
			foreach (Coroutine co in coroutines)
			{
				if (!co.done && IsUnder(co.owner.gameObject, go)) co.done = true;
			}
		}

		static bool IsUnder(GameObject go, GameObject root)
		{
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				if (ReferenceEquals(t.gameObject, root)) return true;
			}
			return false;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			Advance(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext())
				{
					co.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				co.done = true;
				Report(e);
				return;
			}
			co.lastFrame = Frame;
			co.wait = co.routine.Current;
			if (co.wait is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.owner.destroyed) continue;
				if (co.lastFrame == Frame) continue;
				bool ready = co.wait is WaitForSeconds ? Time.time >= co.resumeAt
					: co.wait is WWW www ? www.isDone
					: co.wait is Coroutine inner ? inner.done : true;
				if (ready) Advance(co);
			}
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
		}

		internal static void StopCoroutine(MonoBehaviour owner, Coroutine co, IEnumerator routine)
		{
			foreach (Coroutine c in coroutines)
			{
				if (ReferenceEquals(c.owner, owner) && (ReferenceEquals(c, co) || ReferenceEquals(c.routine, routine))) c.done = true;
			}
		}

		internal static void StopAllCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines)
			{
				if (ReferenceEquals(c.owner, owner)) c.done = true;
			}
		}

		// ---- Invoke ----

		internal static void Invoke(MonoBehaviour target, string method, float delay)
		{
			invokes.Add(new Invocation { target = target, method = method, due = Time.time + delay });
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in invokes.ToArray())
			{
				if (inv.target.destroyed)
				{
					invokes.Remove(inv);
					continue;
				}
				if (Time.time + 1e-5f < inv.due) continue;
				invokes.Remove(inv);
				if (!CallByName(inv.target, inv.method))
				{
					Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
				}
			}
		}

		// ---- 2D triggers ----

		static void RunTriggers()
		{
			// Any two enabled BoxCollider2D on different objects that overlap fire
			// OnTriggerEnter2D here. In Unity, one of them must be a trigger and a Rigidbody2D
			// must be involved. OnTriggerStay2D and OnTriggerExit2D are never sent.
			List<BoxCollider2D> boxes = new List<BoxCollider2D>();
			foreach (GameObject go in sceneObjects)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					if (c is BoxCollider2D box && !box.destroyed && box.enabled) boxes.Add(box);
				}
			}
			HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			List<(BoxCollider2D, BoxCollider2D)> entered = new List<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < boxes.Count; i++)
			{
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider2D a = boxes[i], b = boxes[j];
					if (ReferenceEquals(a.gameObject, b.gameObject) || !a.Overlaps(b)) continue;
					now.Add((a, b));
					if (!touching.Contains((a, b))) entered.Add((a, b));
				}
			}
			touching.Clear();
			touching.UnionWith(now);
			foreach ((BoxCollider2D a, BoxCollider2D b) in entered)
			{
				SendTrigger(a, b);
				SendTrigger(b, a);
			}
		}

		static void SendTrigger(BoxCollider2D self, BoxCollider2D other)
		{
			if (self.destroyed || other.destroyed || !self.gameObject.activeInHierarchy) return;
			foreach (Component c in self.gameObject.components.ToArray())
			{
				if (c is MonoBehaviour mb && !mb.destroyed) CallByName(mb, "OnTriggerEnter2D", other);
			}
		}

		// ---- Destroy and scene loads ----

		internal static void Destroy(UnityEngine.Object obj)
		{
			if (!ReferenceEquals(obj, null) && !obj.destroyed) pendingDestroy.Add(obj);
		}

		internal static void LoadScene(string name)
		{
			pendingScene = name;
		}

		static void EndOfFrame()
		{
			while (pendingDestroy.Count > 0)
			{
				UnityEngine.Object[] list = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (UnityEngine.Object obj in list)
				{
					if (obj is GameObject go) DestroyTree(go);
					else if (obj is Component c && !c.destroyed) DestroyComponent(c);
				}
			}
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				Clear();
				Debug.Log("LoadScene: " + name);
				if (SceneLoader != null) SceneLoader(name);
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb && mb.awoken) CallByName(mb, "OnDestroy");
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		static void DestroyTree(GameObject go)
		{
			// Destroying an asset is silently ignored here, whereas Unity refuses it with an
			// error.
			if (go.destroyed || go.isAsset) return;
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour mb && mb.awoken) CallByName(mb, "OnDestroy");
				c.destroyed = true;
			}
			go.destroyed = true;
			Transform p = go.transform.parent;
			if (!ReferenceEquals(p, null)) p.children.Remove(go.transform);
			sceneObjects.Remove(go);
		}

		/// <summary>Destroys every object of the scene at once (a scene change, or a test's fresh start).</summary>
		public static void Clear()
		{
			foreach (GameObject go in sceneObjects.ToArray())
			{
				if (ReferenceEquals(go.transform.parent, null)) DestroyTree(go);
			}
			sceneObjects.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingDestroy.Clear();
			touching.Clear();
		}
	}
}
