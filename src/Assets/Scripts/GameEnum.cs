//===============================================================
/// <summary>
/// ゲーム全体で使う列挙
/// </summary>
//===============================================================
public class GameEnum
{
	//BGM (SoundBgm の配列の添字)
	public enum SOUND_TYPE_BGM
	{
		/// <summary>
		/// none has the value 0, so reordering the members shifts the index that every other track
		/// maps to.
		/// </summary>
		none,
		title,
		home,
		battle,
		boss,
		story,
		gacha,
		victory,
		dragon,
	}
}
