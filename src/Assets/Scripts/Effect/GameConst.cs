/*
 * Fixed RGB colours with alpha 1, used to colour damage text by element. They are static readonly
 * because Color is a struct and can't be a const.
 */
using UnityEngine;

//===============================================================
/// <summary>
/// ゲームの定数 (ダメージ表示の色)
/// </summary>
//===============================================================
public static class GameConst
{
	public static readonly Color FROST_DAMAGE_COLOR = new Color(0.4f, 0.8f, 1f);
	public static readonly Color FIRE_DAMAGE_COLOR = new Color(1f, 0.45f, 0.1f);
	public static readonly Color EARTH_DAMAGE_COLOR = new Color(0.75f, 0.55f, 0.2f);
	public static readonly Color WIND_DAMAGE_COLOR = new Color(0.4f, 1f, 0.5f);
}
