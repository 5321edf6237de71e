using StandIn;
using UnityEngine;

//===============================================================
/// <summary>
/// シーンのルート (Unity のシーンが持っていたマネージャー) を作る
/// </summary>
//===============================================================
public static class Scenes
{
	public static string Current;

	public static void Load(string scene)
	{
		Current = scene;
		switch (scene)
		{
			case "title":
				Prefabs.CreateRoot("FadeMove", typeof(FadeMove));
				Prefabs.CreateRoot("UI_Title", typeof(UI_Title));
				break;
			default:
				Debug.Log("scene " + scene + " has no roots yet");
				break;
		}
	}
}
