/*
 * Builds the root objects of a scene by name and records that name in Current, which Commands.Show
 * prints. Each known scene creates its roots in the listed order, with GameManager last in both
 * the opening and game scenes; some roots are given a component type and others only a prefab
 * path.
 */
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
		// Set before the switch, so an unknown name is still recorded even though that case only
		// logs and creates nothing.
		Current = scene;
		switch (scene)
		{
			case "title":
				Prefabs.CreateRoot("FadeMove", typeof(FadeMove));
				Prefabs.CreateRoot("UI_Title", typeof(UI_Title));
				break;
			case "opening":
				Prefabs.CreateRoot("FadeMove", typeof(FadeMove));
				Prefabs.CreateRoot("Scene/SoundManager");
				Prefabs.CreateRoot("Scene/SoundBgm");
				Prefabs.CreateRoot("Scene/UIManager");
				Prefabs.CreateRoot("Scene/DialogManager");
				Prefabs.CreateRoot("GameManager", typeof(GameManager));
				break;
			// The game scene creates every root of the opening scene plus the battle, map and item
			// managers.
			case "game":
				Prefabs.CreateRoot("FadeMove", typeof(FadeMove));
				Prefabs.CreateRoot("Scene/SoundManager");
				Prefabs.CreateRoot("Scene/SoundBgm");
				Prefabs.CreateRoot("SkillStatusFixingManager", typeof(SkillStatusFixingManager));
				Prefabs.CreateRoot("Scene/UIManager");
				Prefabs.CreateRoot("Scene/DialogManager");
				Prefabs.CreateRoot("HomeManager", typeof(HomeManager));
				Prefabs.CreateRoot("Scene/PlayerManager");
				Prefabs.CreateRoot("PlayerManagerMap", typeof(PlayerManagerMap));
				Prefabs.CreateRoot("Scene/RouteManager");
				Prefabs.CreateRoot("Scene/EnemyManager");
				Prefabs.CreateRoot("Scene/HitManager");
				Prefabs.CreateRoot("Scene/BossManager");
				Prefabs.CreateRoot("Scene/EffectManager");
				Prefabs.CreateRoot("Scene/ItemManager");
				Prefabs.CreateRoot("Scene/TreasureBoxManager");
				Prefabs.CreateRoot("Scene/ShackManager");
				Prefabs.CreateRoot("Scene/AdsToGiveItemManager");
				Prefabs.CreateRoot("GameManager", typeof(GameManager));
				break;
			default:
				Debug.Log("scene " + scene + " has no roots");
				break;
		}
	}
}
