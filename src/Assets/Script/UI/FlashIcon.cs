/*
 * Pulses the alpha of the first UISprite, UILabel or SpriteRenderer found on this object, in that
 * order, back and forth between 0.5 and 1. When flashFirst is set the pulse runs twice as fast.
 * When isRed is set, alpha stays at 1 and the green and blue channels fade instead. isOffFlash
 * pins the colour to opaque white.
 */
using UnityEngine;

public class FlashIcon : MonoBehaviour {

	UISprite _uiSpriteBase;
	UILabel _labelBase;
	SpriteRenderer _spriteBase;
	float nowAlphe;
	bool flash;

	public bool flashFirst = false;

	public bool isRed = false;

	// オフに更新する場合
	public bool isOffFlash = false;

	// Use this for initialization
	void Start () {
		_uiSpriteBase = this.GetComponent<UISprite>();
		if(_uiSpriteBase == null){
			_labelBase = this.GetComponent<UILabel>();
			if(_labelBase == null){
				_spriteBase = this.GetComponent<SpriteRenderer>();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(isOffFlash){
			SettingColor(new Color(1f,1f,1f,1f));
			return;
		}
		Color col;
		if(_uiSpriteBase != null){
			col = _uiSpriteBase.color;
		}
		else if(_labelBase != null){
			col = _labelBase.color;
		}else{
			col = _spriteBase.color;
		}
		if(flash){
			// Rising from 0.5 to 1 takes 1 second with flashFirst on and 2 seconds without it, and
			// falling back takes the same time.
			if(flashFirst){
				nowAlphe += Time.deltaTime;
			}else{
				nowAlphe += Time.deltaTime / 2;
			}
			if(nowAlphe >= 1.0f){
				nowAlphe = 1f;
				flash = false;
			}
		}else{
			if(flashFirst){
				nowAlphe -= Time.deltaTime;
			}else{
				nowAlphe -= Time.deltaTime / 2;
			}
			// nowAlphe starts at 0, so the very first frame clamps here and the pulse begins at
			// 0.5, rising.
			if(nowAlphe <= 0.5f){
				nowAlphe = 0.5f;
				flash = true;
			}
		}
		col.a = nowAlphe;
		if(isRed){
			col.r = 1f;
			// With nowAlphe at 0.5 the colour is (1, 0.5, 0.5), and at 1 it is white, so the red
			// tint pulses instead of the transparency.
			col.g = 1.0f - nowAlphe; 
			col.b = 1.0f - nowAlphe;
			col.a = 1f;
		}
		SettingColor(col);
	}

	private void SettingColor(Color col){
		if(_uiSpriteBase != null){
			_uiSpriteBase.color = col;
		}
		else if(_labelBase != null){
			_labelBase.color = col;
		}else{
			_spriteBase.color = col;
		}
	}
	
}
