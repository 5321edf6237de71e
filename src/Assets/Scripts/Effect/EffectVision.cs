/*
 * Turns a render texture into a tinted sprite whose pure-white pixels are made transparent, then
 * OnMove fades the sprite's alpha by one per second and calls InitEffect when it reaches zero.
 */
using UnityEngine;

public class EffectVision : EffectMain {
	[SerializeField] SpriteRenderer spriteObj;
	float timer;
	float alphe = 0.5f;
	/// <summary>
	/// 出現時のイベント
	/// </summary>
	public override void OnAwake(){
		base.OnAwake();
	}

	/// <summary>
	/// 出現時の処理
	/// </summary>
	/// <param name="main">親</param>
	public override void OnStart( EffectMain main ) {
		base.OnStart( main );
	}

	public void copyVisionChara( RenderTexture tex ) {
		Texture2D copyScreen = new Texture2D( tex.width, tex.height, TextureFormat.ARGB32, false, false);
		// ReadPixels copies from the active render texture, so it must be set before reading.
		RenderTexture.active = tex; 
		copyScreen.ReadPixels( new Rect( 0, 0, tex.width, tex.height ), 0, 0 );
		Color[] getColor = copyScreen.GetPixels();
		for ( int i = 0; i < getColor.Length; i++ ) {
			Color col = getColor[ i ];
			// Exact comparison: only pixels with RGB all exactly 1 are replaced.
			if ( col.r == 1f &&
				col.g == 1f &&
				col.b == 1f ) {
				Color colBlack = new Color( 0, 0, 0, 0 );
				getColor.SetValue( colBlack, i );
			}
		}
		copyScreen.SetPixels( getColor );
		copyScreen.Apply();
		Sprite loadSprite = Sprite.Create( copyScreen, new Rect( 0, 0, tex.width, tex.height ), Vector2.zero );
		spriteObj.sprite = loadSprite ;
		//基礎色設定
		spriteObj.color = new Color( 0.5f,1,0.5f,1 );
		// Restarts the fade from full; without this call alphe keeps its old value, 0.5 at first
		// or 0 after a finished fade.
		alphe = 1;
	}

	/// <summary>
	/// 動きの処理
	/// </summary>
	public override void OnMove() {
		alphe -= Time.deltaTime;
		alpheSetting();
		if ( alphe <= 0 ) {
			alphe = 0;
			InitEffect();
		}
	}

	void alpheSetting() {
		spriteObj.color = new Color( spriteObj.color.r, spriteObj.color.g, spriteObj.color.b, alphe );
	}

}
