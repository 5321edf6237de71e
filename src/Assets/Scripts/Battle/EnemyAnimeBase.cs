/*
 * Drives an enemy's look through a tk2d sprite and animator set in the Inspector. setNowAnime
 * picks the frame and clip by enum name. UpdateMove applies a breathing Y-scale each frame.
 * InitPosition resets the transform and the breathing timer.
 */
using UnityEngine;

//===============================================================
/// <summary>
/// 敵の見た目 (種類ごとのアニメと色)
/// </summary>
//===============================================================
public class EnemyAnimeBase : MonoBehaviour
{
	//見た目のオブジェクト (ダメージで傾く・宝箱は少し下げる)
	[SerializeField]
	GameObject animeObject;
	[SerializeField]
	tk2dSprite sprite;
	[SerializeField]
	tk2dSpriteAnimator animator;

	/// <summary>
	/// Time fed to the sine; InitPosition sets it back to 0.
	/// </summary>
	float moveTimer;

	public GameObject GetAnimeObject()
	{
		return animeObject;
	}

	public Color getColor()
	{
		return sprite.color;
	}

	public void setColor(Color col)
	{
		sprite.color = col;
	}

	public void InitPosition()
	{
		animeObject.transform.localPosition = Vector3.zero;
		animeObject.transform.localEulerAngles = Vector3.zero;
		animeObject.transform.localScale = new Vector3(1f, 1f, 1f);
		moveTimer = 0f;
	}

	/// <summary>
	/// 毎フレーム。呼吸するように縦に伸び縮みする
	/// </summary>
	public void UpdateMove()
	{
		moveTimer += Time.deltaTime;
		// Period is 2π/6, about 1.05 s; scaleY stays between 0.95 and 1.05. It overwrites the
		// whole scale, X included.
		float scaleY = 1f + (float)System.Math.Sin(moveTimer * 6f) * 0.05f;
		animeObject.transform.localScale = new Vector3(1f, scaleY, 1f);
	}

	/// <summary>
	/// 種類のアニメを流す (クリップ名 = 種類名)
	/// </summary>
	public void setNowAnime(EnemyStatus.ENEMY_TYPE type)
	{
		// Both the sprite and the clip need names that match the enum text exactly.
		sprite.SetSprite(type.ToString());
		animator.Play(type.ToString());
	}
}
