/*
 * Drives a sprite's alpha through one of four curves picked with FlashSetting, and tints the
 * sprite with the colour chosen by the effect pattern. OnStart zeroes alpha and starts the
 * FlashMove coroutine, which steps alpha once per frame and recolours through ColorSetting. The
 * pattern is read again on every ColorSetting call, so a pattern set after start still shows from
 * the next frame. The InitEffect override puts the curve back to Flash for the next use.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// フラッシュ制御クラス
/// </summary>
public class Flash : EffectMain
{
	public enum FLASH_TYPE
	{
		/// <summary>フラッシュ</summary>
		Flash = 0,
		/// <summary>薄める</summary>
		Fade,
		/// <summary>見えなくなるまで表示する</summary>
		FadeOut,
		/// <summary>深める</summary>
		FadeIn,
	}


	/// <summary>
	/// Flerebo image
	/// </summary>
	[SerializeField] SpriteRenderer	sprite;


	/// <summary>
	/// White
	/// </summary>
	public const int Color_White = 0;
	/// <summary>
	/// Red
	/// </summary>
	public const int Color_Red = 1;
	/// <summary>
	/// Blue
	/// </summary>
	public const int Color_Blue = 2;
	/// <summary>
	/// Yellow
	/// </summary>
	public const int Color_Yellow = 3;
	/// <summary>
	/// Black
	/// </summary>
	public const int Color_Black = 4;
	/// <summary>
	/// Green
	/// </summary>
	public const int Color_Green = 5;
	/// <summary>
	/// Brown
	/// </summary>
	public const int Color_Brown= 6;
	/// <summary>
	/// Purple
	/// </summary>
	public const int Color_Purple = 7;
	

	/// <summary>
	/// メイン処理のシーン
	/// </summary>
	private int scene;

	/// <summary>
	/// アルファ値
	/// </summary>
	protected float alphe;

	/// <summary>
	/// フラッシュのタイプ
	/// </summary>
	FLASH_TYPE flashType;
	
	/// <summary>
	/// メイン初期化処理
	/// </summary>
	public override void OnAwake()
	{
		base.OnAwake();
	}

	/// <summary>
	/// エフェクト開始時に呼び出される処理
	/// </summary>
	public override void OnStart(EffectMain main)
	{
		base.OnStart(main);
		sprite.color = new Color(1,1,1,1);
		scene = 0;
		alphe = 0;
		ColorSetting();
		StartCoroutine(FlashMove());
	}


	public void FlashSetting(FLASH_TYPE type)
	{
		flashType = type;
	}

	IEnumerator FlashMove()
	{
		// This fixed step is read once, so alpha moves by the same amount each frame whatever the
		// real frame time; with a fixedDeltaTime of 0.02, Flash rises 0.06 per frame and passes
		// 0.5 on the ninth frame.
		float timer = Time.fixedDeltaTime;

		while(true)
		{
			switch(flashType)
			{
			case FLASH_TYPE.Flash:
				if(scene == 0)
				{
					alphe +=  timer * 3;
					if(alphe >= 0.5f)
					{
						scene = 1;
					}
				}
				else
				{
					alphe -= timer * 3;
					if(alphe <=0f)
					{
						alphe = 0;
						InitEffect();
						break;
					}
				}
				ColorSetting();
				break;
			// Fade and FadeOut rise to 0.3 or 1.0, clamp there and then hold, since scene 1 does
			// nothing for them.
			case FLASH_TYPE.Fade:
				if(scene == 0)
				{
					alphe +=  timer;
					if(alphe >= 0.3f)
					{
						alphe = 0.3f;
						scene = 1;
					}
					ColorSetting();
				}
				break;
			case FLASH_TYPE.FadeOut:
				if(scene == 0)
				{
					alphe +=  timer;
					if(alphe >= 1.0f)
					{
						alphe = 1.0f;
						scene = 1;
					}
					ColorSetting();
				}
				break;
			// FadeIn lowers alpha from whatever the earlier curve left, so it belongs after Fade
			// or FadeOut; from a fresh start at 0 it ends on the first frame.
			case FLASH_TYPE.FadeIn:
				alphe -= timer;
				ColorSetting();
				if(alphe <= 0f)
				{
					InitEffect();
				}
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// フレーバーの色セッティング
	/// </summary>
	protected void ColorSetting()
	{
		// A pattern outside the eight constants keeps this default colour, all zero, which makes
		// the sprite fully transparent.
		Color col = new Color();
		switch(GetEffectPattern())
		{
		case Color_White:
			col = new Color(1,1,1,alphe);
			break;
		case Color_Red:
			col = new Color(1,0, 0,alphe);
			break;
		case Color_Blue:
			col = new Color(0, 0, 1,alphe);
			break;
		case Color_Yellow:
			col = new Color(1, 1, 0,alphe);
			break;
		case Color_Black:
			col = new Color(0, 0, 0,alphe);
			break;
		case Color_Green:
			col = new Color(0, 1, 0,alphe);
			break;
		case Color_Brown:
			col = new Color(152f/255f, 72f/255f, 0,alphe);
			break;
		case Color_Purple:
			col = new Color(1, 0, 1,alphe);
			break;
		}

		sprite.color = col;
	}
	
	
	/// <summary>
	/// 初期化処理
	/// </summary>
	public override void InitEffect()
	{
		base.InitEffect();
		flashType = FLASH_TYPE.Flash;
	}
}
