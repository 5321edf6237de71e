/*
 * Shows a speech bubble while SaveLoad reports a movie reward is available, and a tap near it
 * offers to play a video ad for a reward. Update hides the bubble when no movie is available and
 * does nothing while is_UI_OpenToOutside reports true for UI_HOME or a dialog is open. Choosing
 * Yes shows the ad and subscribes OkMovie to the ads manager's OnAdsOk event. OkMovie then grants
 * the reward, records the watch time and saves everything.
 */
using System;
using UnityEngine;

public class AdsToGiveItemManager : MonoBehaviour {

	[SerializeField]
	GameObject HukidashiObject;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(!SaveLoad.MaterialData.IsMovieShow()){
			HukidashiObject.gameObject.SetActive(false);
			return;
		}
		if(UIManager.getInstance().is_UI_OpenToOutside(UIEnum.UI_TYPE.UI_HOME)
		   || DialogManager.GetInstance().IsOpenDialog()){
			return;
		}
		HukidashiObject.gameObject.SetActive(true);
		if(Library.IsTouchDown()){
			// The hit test compares the tapped point with a spot 40 units above the object, and a
			// tap within 80 units of that spot opens the offer dialog.
			Vector3 pos = PlayerManager.GetInstance().getCharaCamera().ScreenToWorldPoint(Library.GetTouchPoint());
			Vector2 objPos = this.transform.localPosition;
			objPos.y += 40;
			
			float distance = Vector2.Distance(objPos,pos);
			if(distance <= 80f){
				DialogBase dialog = DialogManager.GetInstance().createDialog(this.gameObject,"オーブプレゼント","オーブをプレゼントするコケっ！動画広告を見終わったらね！ということで見るかい？",DialogBase.DIALOG_TYPE.YES_NO,DialogBase.SCREEN_SIZE.S);
				dialog.OnYes = () => {
					GameManager.getInstance().AdsManagerData.ShowAds();
					// Removing the handler before adding it keeps OkMovie subscribed only once,
					// even if Yes is chosen again before an ad completes.
					GameManager.getInstance().AdsManagerData.OnAdsOk -= OkMovie;
					GameManager.getInstance().AdsManagerData.OnAdsOk += OkMovie;
				};
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select,false,1f,0.8f);
			}
		}
	}

	// 動画終了受け取り
	private void OkMovie()
	{
		// Unsubscribing first means one completed ad pays out once, and a later ad started
		// elsewhere does not reach this handler.
		GameManager.getInstance().AdsManagerData.OnAdsOk -= OkMovie;
		int rand = UnityEngine.Random.Range(0,3);
		rand = 1;
		string tolk = string.Empty;
		switch(rand)
		{
		case 0:
		case 1: // 10オーブ
			SaveLoad.MaterialData.AddCristal(10);
			// オーブのアニメーション
			ItemManager.getInstance().createItem(Vector3.zero,10,ItemMove.ITEM_TYPE.CRISTAL,false);
			tolk = "オーブが" + 10 + "こもらえたよ！";
			break;
		case 2: // 30000G
			long gold = 30000;
			gold = SaveLoad.MaterialData.CalculationAddGold(gold,100,false);
			SaveLoad.MaterialData.addGold(gold);
			// ゴールドのアニメーション
			ItemManager.getInstance().createItem(Vector3.zero,(int)gold,ItemMove.ITEM_TYPE.GOLD,false);
			tolk = "ゴールドが" + gold + "Gもらえたよ！";
			break;
		}
		// The watch time is stored before saving, so the new availability state is written in the
		// same SaveAll.
		SaveLoad.MaterialData.SetMovieShowTime();
		DialogManager.GetInstance().createDialog(this.gameObject,"あんがと！コケッ",tolk,DialogBase.DIALOG_TYPE.OK,DialogBase.SCREEN_SIZE.S);
		SaveLoad.SaveAll();
	}

}
