//===============================================================
/// <summary>
/// 経験値リザルトのデータ (パーティーの枠ごと)
/// </summary>
//===============================================================
public class ExpResultData
{
	/// <summary>
	/// Arrays are indexed by party slot, the same index UI_EXP_RESULT uses for its rows.
	/// </summary>
	public long[] addExps;
	public long[] allExps;
	public int[] levels;
}
