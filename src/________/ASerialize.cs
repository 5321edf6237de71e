using System;
using System.IO;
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
			return default(T);
		}

		//文字列をバイナリに変換しロードする
		BinaryFormatter binaryFormatter = new BinaryFormatter();
		string dataString = PlayerPrefs.GetString(prefKey);
		MemoryStream dataStream = new MemoryStream(System.Convert.FromBase64String(dataString));

		T DeserializeObject = (T)binaryFormatter.Deserialize(dataStream);

		return DeserializeObject;
	}

	public static bool Exist(string prefkey)
	{
		return PlayerPrefs.HasKey(prefkey);
	}
}
