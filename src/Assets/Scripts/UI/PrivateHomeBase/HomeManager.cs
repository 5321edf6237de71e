/*
 * On Start it builds the drop master, loads it, and only then registers itself with UIManager, so
 * the UI gets data that is already loaded.
 */
using UnityEngine;

//===============================================================
/// <summary>
/// 街のデータ (民家ガチャのドロップ) を読んで UIManager に渡す
/// </summary>
//===============================================================
public class HomeManager : MonoBehaviour
{
	public HomeDropMaster HomeDropMasterData;

	void Start()
	{
		HomeDropMasterData = new HomeDropMaster();
		HomeDropMasterData.Loadig();
		UIManager.getInstance().SetHomeManager(this);
	}
}
