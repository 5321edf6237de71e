// Stand-in for UnityEngine.Resources: reads the game's Resources folder (copied beside the program).
// A .json file is a prefab description (see README), built into a GameObject tree that is an asset
// (outside the scene: no Awake/Update until instantiated); .csv/.txt is a TextAsset; .wav/.ogg/.mp3 a
// blank AudioClip; .png a blank Sprite. Each asset is loaded once, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using StandIn;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		internal static string Root
		{
			get
			{
				string env = Environment.GetEnvironmentVariable("YUDORA_RESOURCES");
				return string.IsNullOrEmpty(env) ? Path.Combine(AppContext.BaseDirectory, "Resources") : env;
			}
		}

		public static Object Load(string path)
		{
			if (cache.TryGetValue(path, out Object found)) return found;
			string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
			string file = Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			foreach (string candidate in Directory.GetFiles(dir))
			{
				if (Path.GetFileNameWithoutExtension(candidate) != file) continue;
				Object asset = LoadFile(candidate);
				if (asset == null) continue;
				asset.name = file;
				cache[path] = asset;
				return asset;
			}
			return null;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> list = new List<T>();
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return list.ToArray();
			foreach (string file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
			{
				Object asset = Load(path + "/" + Path.GetFileNameWithoutExtension(file));
				if (asset is T t) list.Add(t);
				else if (asset is GameObject go && go.GetComponent<T>() is T c) list.Add(c);
			}
			return list.ToArray();
		}

		static Object LoadFile(string file)
		{
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				// A .json file always becomes a prefab here, whereas Unity would load a .json file
				// in Resources as a TextAsset.
				case ".json": return Prefabs.Build(Path.GetFileNameWithoutExtension(file), File.ReadAllText(file));
				case ".csv":
				case ".txt": return new TextAsset(File.ReadAllText(file));
				case ".wav":
				case ".ogg":
				// Gives an empty clip with no sound data, whereas Unity loads the file's audio.
				case ".mp3": return new AudioClip();
				// Gives a blank Sprite with none of the image in it, whereas Unity loads the image
				// data from the file.
				case ".png": return new Sprite();
			}
			// Any other extension gives null, so Load moves on to the next file of that name;
			// Unity loads every imported asset type kept under a Resources folder.
			return null;
		}
	}
}

namespace StandIn
{
	using UnityEngine;

	/// <summary>Builds GameObject trees from prefab descriptions, and the scene roots the player creates. Not a Unity API.</summary>
	public static class Prefabs
	{
		static Dictionary<string, Type> types;

		public static Type FindType(string name)
		{
			if (types == null)
			{
				types = new Dictionary<string, Type>();
				foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] all;
					try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(t => t != null).ToArray(); }
					foreach (Type t in all)
					{
						if (!typeof(Component).IsAssignableFrom(t)) continue;
						types[t.FullName.Replace('+', '.')] = t;
						if (!types.ContainsKey(t.Name)) types[t.Name] = t;
					}
				}
			}
			if (types.TryGetValue(name, out Type found)) return found;
			types = null;
			throw new ArgumentException("no component type " + name);
		}

		/// <summary>Creates a scene root carrying the given components, empty fields filled with blank children, then wakes it.</summary>
		public static GameObject CreateRoot(string name, params Type[] componentTypes)
		{
			GameObject go = new GameObject(name);
			go.activeSelfFlag = false;
			List<Component> added = new List<Component>();
			foreach (Type t in componentTypes) added.Add(go.AddComponent(t));
			foreach (Component c in added) Cloner.FillBlanks(c, null, 0);
			go.activeSelfFlag = true;
			Engine.OnActivated(go);
			return go;
		}

		/// <summary>Instantiates a prefab of the Resources folder as a scene root, named as the prefab.</summary>
		public static GameObject CreateRoot(string resourcePath)
		{
			GameObject asset = (GameObject)Resources.Load(resourcePath);
			if (asset == null) throw new ArgumentException("no prefab " + resourcePath);
			GameObject go = (GameObject)Object.Instantiate(asset);
			go.name = asset.name;
			return go;
		}

		internal static GameObject Build(string name, string json)
		{
			using JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
			bool was = Engine.BuildingAsset;
			Engine.BuildingAsset = true;
			try
			{
				List<(Component, JsonElement)> settings = new List<(Component, JsonElement)>();
				GameObject root = BuildObject(name, doc.RootElement, null, settings);
				foreach ((Component c, JsonElement values) in settings)
				{
					HashSet<FieldInfo> empty = new HashSet<FieldInfo>();
					foreach (JsonProperty p in values.EnumerateObject()) SetMember(root, c, p, empty);
					Cloner.FillBlanks(c, empty, 0);
				}
				return root;
			}
			finally
			{
				Engine.BuildingAsset = was;
			}
		}

		static GameObject BuildObject(string name, JsonElement e, Transform parent, List<(Component, JsonElement)> settings)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			if (e.TryGetProperty("active", out JsonElement active)) go.activeSelfFlag = active.GetBoolean();
			if (e.TryGetProperty("position", out JsonElement pos)) go.transform.localPosition = (Vector3)Convert(pos, typeof(Vector3), go);
			if (e.TryGetProperty("scale", out JsonElement scale)) go.transform.localScale = (Vector3)Convert(scale, typeof(Vector3), go);
			if (e.TryGetProperty("components", out JsonElement comps))
			{
				foreach (JsonProperty p in comps.EnumerateObject())
				{
					Component c = go.AddComponent(FindType(p.Name));
					settings.Add((c, p.Value));
				}
			}
			if (e.TryGetProperty("children", out JsonElement children))
			{
				foreach (JsonProperty p in children.EnumerateObject()) BuildObject(p.Name, p.Value, go.transform, settings);
			}
			return go;
		}

		static void SetMember(GameObject root, Component c, JsonProperty p, HashSet<FieldInfo> empty)
		{
			FieldInfo f = Cloner.SerializedFields(c.GetType()).FirstOrDefault(x => x.Name == p.Name);
			if (f != null)
			{
				if (p.Value.ValueKind == JsonValueKind.Null) empty.Add(f);
				f.SetValue(c, Convert(p.Value, f.FieldType, root, c, p.Name));
				return;
			}
			PropertyInfo prop = c.GetType().GetProperty(p.Name);
			if (prop == null || !prop.CanWrite) throw new ArgumentException(c.GetType().Name + " has no serialized field " + p.Name);
			prop.SetValue(c, Convert(p.Value, prop.PropertyType, root, c, p.Name));
		}

		static object Convert(JsonElement v, Type t, GameObject root, Component owner = null, string field = null)
		{
			if (v.ValueKind == JsonValueKind.Null) return null;
			if (t == typeof(string)) return v.GetString();
			if (t == typeof(bool)) return v.GetBoolean();
			if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt32());
			if (t.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), t);
			if (t == typeof(Vector3) || t == typeof(Vector2) || t == typeof(Color))
			{
				float[] f = v.EnumerateArray().Select(x => (float)x.GetDouble()).ToArray();
				if (t == typeof(Vector2)) return new Vector2(f[0], f[1]);
				if (t == typeof(Color)) return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1f);
				return new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0f);
			}
			if (typeof(Object).IsAssignableFrom(t)) return Reference(v.GetString(), t, root);
			if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				List<object> items = new List<object>();
				if (v.ValueKind == JsonValueKind.Number)
				{
					for (int i = v.GetInt32(); i > 0; i--) items.Add(null);
				}
				else
				{
					foreach (JsonElement x in v.EnumerateArray()) items.Add(Convert(x, et, root));
				}
				if (t.IsArray)
				{
					Array a = Array.CreateInstance(et, items.Count);
					for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
					return a;
				}
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object o in items) list.Add(o);
				return list;
			}
			object obj = Activator.CreateInstance(t, true);
			foreach (JsonProperty p in v.EnumerateObject())
			{
				FieldInfo f = t.GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				f.SetValue(obj, Convert(p.Value, f.FieldType, root));
			}
			return obj;
		}

		/// <summary>"path/in/prefab" (or "" for the root) names an object of this prefab; "@Path" an asset of Resources.</summary>
		static object Reference(string path, Type t, GameObject root)
		{
			GameObject go;
			if (path.StartsWith("@"))
			{
				Object asset = Resources.Load(path.Substring(1));
				if (asset == null) throw new ArgumentException("no resource " + path);
				if (!(asset is GameObject)) return asset;
				go = (GameObject)asset;
			}
			else
			{
				Transform tr = path == "" ? root.transform : root.transform.Find(path);
				if (tr == null) throw new ArgumentException("no object " + path + " in " + root.name);
				go = tr.gameObject;
			}
			if (t == typeof(GameObject) || t == typeof(Object)) return go;
			foreach (Component c in go.components)
			{
				if (t.IsInstanceOfType(c)) return c;
			}
			throw new ArgumentException(path + " has no " + t.Name);
		}
	}
}
