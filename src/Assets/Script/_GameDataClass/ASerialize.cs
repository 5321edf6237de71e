/*
 * Stores objects in PlayerPrefs as Base64 text of their BinaryFormatter bytes, and reads them back
 * by key. Save serializes into a memory stream and writes the encoded string. Load returns
 * default(T) when the key is absent. Otherwise it decodes the string and deserializes it through
 * the nested binder, which resolves only T and the types reachable through its fields. Exist
 * reports only whether the key is present.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class ASerialize
{
	//データをセーブ
	public static void Save<T>(string prefKey, T serializableObject)
	{
		//データをバイナリに変換
		MemoryStream memoryStream = new MemoryStream();
		BinaryFormatter binaryFormatter = new BinaryFormatter();
		binaryFormatter.Serialize(memoryStream, serializableObject);

		//バイナリを文字列に変換しセーブ
		string dataString = System.Convert.ToBase64String(memoryStream.ToArray());
		PlayerPrefs.SetString(prefKey, dataString);
	}

	//指定キーのデータをロード
	public static T Load<T>(string prefKey)
	{

		//一度もセーブしていない or データが空なら
		if (!PlayerPrefs.HasKey(prefKey))
		{
			// For a reference type this is null, and for a struct it is the zero-valued struct, so
			// callers must handle that case.
			return default(T);
		}

		//文字列をバイナリに変換しロードする (T とそのフィールドの型のほかは作らない)
		BinaryFormatter binaryFormatter = new BinaryFormatter();
		binaryFormatter.Binder = new SaveDataBinder(typeof(T));
		string dataString = PlayerPrefs.GetString(prefKey);
		MemoryStream dataStream = new MemoryStream(System.Convert.FromBase64String(dataString));

		return (T)binaryFormatter.Deserialize(dataStream);
	}

	public static bool Exist(string prefkey)
	{
		return PlayerPrefs.HasKey(prefkey);
	}

	//セーブデータの型と、そのフィールドの型 (配列は要素の型) だけを読む
	class SaveDataBinder : SerializationBinder
	{
		HashSet<Type> types = new HashSet<Type>();

		public SaveDataBinder(Type type)
		{
			Add(type);
		}

		/// <summary>
		/// Each array is reduced to its element type first. When types.Add returns false the type
		/// was already seen, which stops recursion on self-referencing or cyclic field types.
		/// </summary>
		void Add(Type type)
		{
			if (type.IsArray)
			{
				type = type.GetElementType();
			}
			if (!types.Add(type))
			{
				return;
			}
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				Add(field.FieldType);
			}
		}

		public override Type BindToType(string assemblyName, string typeName)
		{
			Type type = Type.GetType(typeName + ", " + assemblyName);
			// Any type name that does not resolve, or whose type (or array element type) was not
			// collected, throws and aborts the whole Deserialize call.
			if (type == null || !types.Contains(type.IsArray ? type.GetElementType() : type))
			{
				throw new SerializationException("セーブデータの型ではない: " + typeName);
			}
			return type;
		}
	}
}
