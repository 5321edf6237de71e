// Stand-in for UnityEngine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform).
// Only what the game's scripts call, with Unity's behaviour where the game depends on it:
// a destroyed object equals null, a component's name is its GameObject's, Awake/Start/Update are
// delivered by StandIn.Engine, Invoke/SendMessage find methods by name (private too).
using System;
using System.Collections;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objName = "";

		public virtual string name
		{
			get { return objName; }
			set { objName = value; }
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : (other == null && IsNull(this));
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Instantiate(original);
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Instantiate(original);
		}

		public static void Destroy(Object obj)
		{
			Engine.Destroy(obj);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool isAsset;
		internal bool everActive;
		readonly Transform trans;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			isAsset = Engine.BuildingAsset;
			trans = new Transform();
			trans.Attach(this);
			components.Add(trans);
			if (!isAsset) Engine.Register(this);
		}

		public Transform transform { get { return trans; } }

		public GameObject gameObject { get { return this; } }

		public int layer { get; set; }

		public bool activeSelf { get { return activeSelfFlag; } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !activeSelfFlag) return false;
				Transform p = trans.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			bool before = activeInHierarchy;
			activeSelfFlag = value;
			bool after = activeInHierarchy;
			if (before && !after) Engine.OnDeactivated(this);
			if (!before && after) Engine.OnActivated(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			components.Add(c);
			if (!isAsset && activeInHierarchy) Engine.Awaken(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && c is T t) return t;
			}
			return default(T);
		}

		internal T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			Collect(this, list, includeInactive);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
		{
			if (!includeInactive && !go.activeSelfFlag) return;
			foreach (Component c in go.components)
			{
				if (!c.destroyed && c is T t) list.Add(t);
			}
			foreach (Transform child in go.trans.children)
			{
				Collect(child.gameObject, list, includeInactive);
			}
		}

		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour mb && !mb.destroyed && Engine.CallByName(mb, methodName)) received = true;
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		GameObject owner;

		internal virtual void Attach(GameObject go)
		{
			owner = go;
		}

		public GameObject gameObject { get { return owner; } }

		public Transform transform { get { return owner.transform; } }

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return owner.GetComponentsInChildren<T>(false);
		}
	}

	public class Behaviour : Component
	{
		[SerializeField]
		bool behaviourEnabled = true;

		/// <summary>
		/// Toggling enabled sends no OnEnable or OnDisable, unlike Unity; it only gates Start and
		/// Update in StandIn.Engine.
		/// </summary>
		public bool enabled
		{
			get { return behaviourEnabled; }
			set { behaviourEnabled = value; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			Engine.StopCoroutine(this, routine, null);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Engine.StopCoroutine(this, null, routine);
		}

		public void StopAllCoroutines()
		{
			Engine.StopAllCoroutines(this);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.Invoke(this, methodName, time);
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTrans;

		[SerializeField]
		Vector3 localPos;
		[SerializeField]
		Vector3 localScl = new Vector3(1, 1, 1);
		[SerializeField]
		Vector3 localEuler;

		public Transform parent
		{
			get { return parentTrans; }
			set { SetParent(value, true); }
		}

		internal void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, parentTrans)) return;
			Vector3 world = position;
			Vector3 worldScale = lossyScale;
			bool before = gameObject.activeInHierarchy;
			if (!ReferenceEquals(parentTrans, null)) parentTrans.children.Remove(this);
			parentTrans = p;
			if (!ReferenceEquals(p, null)) p.children.Add(this);
			if (worldPositionStays)
			{
				position = world;
				Vector3 ps = ReferenceEquals(p, null) ? new Vector3(1, 1, 1) : p.lossyScale;
				localScl = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
			}
			bool after = gameObject.activeInHierarchy;
			if (before && !after) Engine.OnDeactivated(gameObject);
			if (!before && after) Engine.OnActivated(gameObject);
		}

		static float Div(float a, float b)
		{
			return b == 0 ? a : a / b;
		}

		public Vector3 localPosition
		{
			get { return localPos; }
			set { localPos = value; }
		}

		public Vector3 localScale
		{
			get { return localScl; }
			set { localScl = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localEuler; }
			set { localEuler = value; }
		}

		/// <summary>
		/// Returns the local angles, ignoring any parent's rotation, whereas Unity's eulerAngles is
		/// the world rotation.
		/// </summary>
		public Vector3 eulerAngles
		{
			get { return localEuler; }
			set { localEuler = value; }
		}

		/// <summary>
		/// Kept apart from localEulerAngles, so setting one leaves the other unchanged, unlike
		/// Unity, where both describe the same rotation.
		/// </summary>
		public Quaternion localRotation { get; set; }

		public Vector3 lossyScale
		{
			get
			{
				if (parentTrans == null) return localScl;
				Vector3 ps = parentTrans.lossyScale;
				return new Vector3(ps.x * localScl.x, ps.y * localScl.y, ps.z * localScl.z);
			}
		}

		/// <summary>
		/// World position combines only parent positions and scales and ignores rotation, whereas
		/// Unity also rotates by each parent.
		/// </summary>
		public Vector3 position
		{
			get
			{
				if (parentTrans == null) return localPos;
				Vector3 pp = parentTrans.position;
				Vector3 ps = parentTrans.lossyScale;
				return new Vector3(pp.x + ps.x * localPos.x, pp.y + ps.y * localPos.y, pp.z + ps.z * localPos.z);
			}
			set
			{
				if (parentTrans == null)
				{
					localPos = value;
					return;
				}
				Vector3 pp = parentTrans.position;
				Vector3 ps = parentTrans.lossyScale;
				localPos = new Vector3(Div(value.x - pp.x, ps.x), Div(value.y - pp.y, ps.y), Div(value.z - pp.z, ps.z));
			}
		}

		public Transform Find(string path)
		{
			Transform now = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in now.children)
				{
					if (!c.destroyed && c.gameObject.name == part)
					{
						next = c;
						break;
					}
				}
				if (next == null) return null;
				now = next;
			}
			return now;
		}
	}
}
