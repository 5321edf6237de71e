/*
 * Draws a long as a row of digit sprites named num_0 to num_9, right-aligned on this object's
 * position. Awake clones twenty hidden sprites from the template and shows 0. setNumber redraws
 * only when the value changes and returns whether it did.
 */
using UnityEngine;
using System.Collections.Generic;

public class number : MonoBehaviour {

	// UISpriteNumber
	[SerializeField]
	UISprite numOriginal;

	List<UISprite> numList;

	public const int MAX_NUMS = 20;

	/// <summary>
	/// Starting at -1 means the setNumber(0) call in Awake is not skipped as unchanged.
	/// </summary>
	long oldNum = -1L;

	// Use this for initialization
	void Awake () {
		numList = new List<UISprite>();
		numOriginal.gameObject.SetActive(false);
		int col = 1;
		for(int i = 0;i < MAX_NUMS;i++){
			UISprite num = Instantiate(numOriginal);
			num.gameObject.SetActive(false);
			num.transform.parent = this.transform;
			num.transform.localPosition = new Vector3(0f,0f,0f);
			num.transform.localScale = new Vector3(1f,1f,1f);
			numList.Add(num);
			// Clones are named by place value: 1, 10, 100 and so on.
			num.name = string.Empty + (col);
			col *= 10;
		}
		setNumber(0);
	}

	// 更新があったらtrue
	public bool setNumber(long num){
		if(num == oldNum){ return false; }
		oldNum = num;
		int digitCount = 0;
		long nowNum = num;
		for(int i = 0;i < numList.Count;i++){ // とりあえず全てオフ
			numList[i].gameObject.SetActive(false);
		}
		for(int i = 0;i < numList.Count;i++){
			// Digits are taken ones-first: for 307 the sprites 0, 1 and 2 get num_7, num_0 and
			// num_3, and the loop stops once nowNum drops below 10, leaving digitCount at 3.
			long bitNum = nowNum % 10;
			digitCount++;
			bool moveEnd = false;
			// A value of 0 draws a single num_0, because the first pass already finds nowNum below
			// 10.
			if(nowNum >= 10){
				nowNum = nowNum / 10;
			}else{
				moveEnd = true;
			}
			numList[i].spriteName = "num_" + bitNum;
			numList[i].gameObject.SetActive(true);
			if(moveEnd){ break;	}
		}
		// 右に収束させるためにPosを変える
		for(int i = 0; i < digitCount;i++){
			Vector3 pos = numList[i].transform.localPosition;
			// Sprite i moves i × 25 units left, so for 307 the x positions are 0, -25 and -50, and
			// the ones digit stays on this object's origin.
			pos.x = -i * 25f;
			numList[i].transform.localPosition = pos;
		}
		return true;
	}


}
