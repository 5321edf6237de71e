//===============================================================
/// <summary>
/// 持っているどうぐ1つのセーブデータ
/// </summary>
//===============================================================
[System.Serializable]
public class Save_SpecialItemStatus
{
	public int itemId;

	//Lv (手に入れたら 1)
	public int itemLevel;

	//次のLvまでの% (100 でLvアップ)
	public int itemPar;

	/// <summary>
	/// Only the id is set; itemLevel and itemPar start at 0 until AddSpecialItem raises them.
	/// </summary>
	public Save_SpecialItemStatus(int id)
	{
		itemId = id;
	}
}
