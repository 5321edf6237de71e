// Stand-in for Unity's serialization as Instantiate uses it: which fields are serialized,
// cloning a GameObject tree with references inside it pointing at the clones,
// and the blank objects that stand in for serialized fields a prefab leaves empty. Not a Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace StandIn
{
	public static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		internal static FieldInfo[] SerializedFields(Type type)
		{
			if (fieldCache.TryGetValue(type, out FieldInfo[] found)) return found;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(UnityEngine.Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (!IsSerializable(f.FieldType)) continue;
					list.Add(f);
				}
			}
			found = list.ToArray();
			fieldCache[type] = found;
			return found;
		}

		internal static bool IsSerializable(Type t)
		{
			// Every value type counts as serialized in this stub, whereas Unity serializes a
			// custom struct only when it carries [Serializable].
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return true;
			if (typeof(UnityEngine.Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface) return false;
			return t.IsClass && t.Assembly != typeof(object).Assembly && t.GetCustomAttribute<SerializableAttribute>() != null;
		}

		internal static UnityEngine.Object Instantiate(UnityEngine.Object original)
		{
			if (original is GameObject go) return CloneTree(go);
			if (original is Component c)
			{
				GameObject clone = CloneTree(c.gameObject);
				int index = c.gameObject.components.IndexOf(c);
				return clone.components[index];
			}
			// Any other Object comes back as the same instance in this stub, whereas Unity's
			// Instantiate makes a copy, for example of a ScriptableObject.
			return original;
		}

		static GameObject CloneTree(GameObject src)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<(Component, Component)> pairs = new List<(Component, Component)>();
			bool wasBuilding = Engine.BuildingAsset;
			Engine.BuildingAsset = false;
			GameObject root = CopyStructure(src, null, map, pairs);
			Engine.BuildingAsset = wasBuilding;
			foreach ((Component from, Component to) in pairs) CopyFields(from, to, map);
			root.name = src.name + "(Clone)";
			root.activeSelfFlag = src.activeSelfFlag;
			if (root.activeSelfFlag) Engine.OnActivated(root);
			return root;
		}

		static GameObject CopyStructure(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			GameObject dst = new GameObject(src.name);
			dst.activeSelfFlag = parent == null ? false : src.activeSelfFlag;
			dst.layer = src.layer;
			map[src] = dst;
			if (parent != null) dst.transform.SetParent(parent, false);
			foreach (Component c in src.components)
			{
				if (c.destroyed) continue;
				Component copy;
				if (c is Transform)
				{
					copy = dst.transform;
				}
				else
				{
					copy = (Component)Activator.CreateInstance(c.GetType(), true);
					copy.Attach(dst);
					dst.components.Add(copy);
				}
				map[c] = copy;
				pairs.Add((c, copy));
			}
			foreach (Transform child in src.transform.children)
			{
				if (!child.destroyed) CopyStructure(child.gameObject, dst.transform, map, pairs);
			}
			return dst;
		}

		internal static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType()))
			{
				f.SetValue(to, CopyValue(f.GetValue(from), map));
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is UnityEngine.Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (v is IList list)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object e in list) copy.Add(CopyValue(e, map));
				return copy;
			}
			object obj = Activator.CreateInstance(t, true);
			CopyFields(v, obj, map);
			return obj;
		}

		static bool IsBlankable(Type t)
		{
			return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(Transform)
				&& t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component));
		}

		/// <summary>Gives every empty serialized GameObject/component field (and array element) a blank child named after it.</summary>
		internal static void FillBlanks(Component comp, HashSet<FieldInfo> leaveEmpty, int depth)
		{
			foreach (FieldInfo f in SerializedFields(comp.GetType()))
			{
				if (leaveEmpty != null && leaveEmpty.Contains(f)) continue;
				Type ft = f.FieldType;
				object v = f.GetValue(comp);
				if (IsBlankable(ft))
				{
					if (v == null || (v is UnityEngine.Object uo && uo == null)) f.SetValue(comp, Blank(comp, f.Name, ft, depth));
				}
				else if (ft.IsArray && IsBlankable(ft.GetElementType()))
				{
					Array a = (Array)v ?? Array.CreateInstance(ft.GetElementType(), 0);
					for (int i = 0; i < a.Length; i++)
					{
						if (a.GetValue(i) == null) a.SetValue(Blank(comp, f.Name + i, ft.GetElementType(), depth), i);
					}
					f.SetValue(comp, a);
				}
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && IsBlankable(ft.GetGenericArguments()[0]))
				{
					IList list = (IList)v ?? (IList)Activator.CreateInstance(ft);
					for (int i = 0; i < list.Count; i++)
					{
						if (list[i] == null) list[i] = Blank(comp, f.Name + i, ft.GetGenericArguments()[0], depth);
					}
					f.SetValue(comp, list);
				}
				else if (v == null && ft.IsArray)
				{
					f.SetValue(comp, Array.CreateInstance(ft.GetElementType(), 0));
				}
			}
		}

		static object Blank(Component owner, string name, Type type, int depth)
		{
			GameObject child = new GameObject(name);
			child.transform.SetParent(owner.transform, false);
			if (type == typeof(GameObject)) return child;
			Component c = child.AddComponent(type);
			if (depth < 3) FillBlanks(c, null, depth + 1);
			return c;
		}
	}
}
