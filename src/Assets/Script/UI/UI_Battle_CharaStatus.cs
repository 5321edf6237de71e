/*
 * Builds and drives the battle HUD panel for each party slot: a special-skill gauge button, a
 * score label and a column of skill cooldown icons. CreatePlayerData has to run before every other
 * method, because it allocates the per-slot arrays, clones the panel template and creates one
 * UI_Battle_SkillDelayViewer per slot. SetPlayerName then reveals a slot. SetPlayerSpecial, fed
 * the current gauge value, raises the panel and starts its flash when the special becomes usable.
 * The slot button's click handler reads that same state before it queues the special through
 * PlayerManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_Battle_CharaStatus {

	/// <summary>
	/// Set by the constructor, so the most recently constructed instance replaces any earlier one.
	/// </summary>
	public static UI_Battle_CharaStatus main;

	private UI_Battle uI_Battle;

	ViewLabels originalPlayerSpecialSkill;

	UnityEngine.Transform playerBase;

	ViewLabels[] playerStatusList;

	// スペシャルスキル情報
	bool[] SkillSpOk;
	/// <summary>
	/// Holds the skill index stored by SetPlayerSkill, which the slot button passes to
	/// StackSkillReservation.
	/// </summary>
	int[] skillSpIndex;
	/// <summary>
	/// True while the gauge is full and the special is selectable. It gates the click handler and
	/// lets SetPlayerSpecial act only when the state changes.
	/// </summary>
	bool[] _special_SkillUseOk;

	long[] scores;

	/// <summary>
	/// These are indices into the labels, sprites and objs arrays of the cloned ViewLabels panel,
	/// so the template has to keep that element order.
	/// </summary>
	const int SKILL_LABEL = 0;
	const int SCORE_LABEL = 1;
	const int SPRITE_CHARA_ICON = 0;
	const int SPRITE_SP = 1;
	const int SKILL_DELAY_OBJ = 0;
	const int SKILL_ICON_ORIGINAL_OBJ = 1;
	const int SKILL_FLASH = 2;
	/// <summary>
	/// Panels spawn at -345, slide to the resting height of -108, and rise to 30 while the special
	/// is ready.
	/// </summary>
	const float SKILL_OK_POINT_Y = 30f;
	const float SKILL_NOT_POINT_Y = -108f;
	const float SKILL_FIRST_POINT_Y = -345f;
	List<UI_Battle_SkillDelayViewer> skillViewerList;



	public UI_Battle_CharaStatus (UI_Battle ui_battle,ViewLabels originalSpecialSkill,UnityEngine.Transform playBase) {
		uI_Battle = ui_battle;
		originalPlayerSpecialSkill = originalSpecialSkill;
		playerBase = playBase;
		main = this;
		skillViewerList = new List<UI_Battle_SkillDelayViewer>();
	}

	// 毎フレームうごかす
	public void UpdateMove(){
		// スキル使用
		foreach(UI_Battle_SkillDelayViewer data in skillViewerList){
			data.IconMove();
		}
	}

	// プレイヤーデータ生成
	public void CreatePlayerData()
	{
		playerStatusList = new ViewLabels[SaveLoad.MAX_PARTY_NUM];
		SkillSpOk = new bool[SaveLoad.MAX_PARTY_NUM];
		skillSpIndex = new int[SaveLoad.MAX_PARTY_NUM];
		_special_SkillUseOk = new bool[SaveLoad.MAX_PARTY_NUM];
		scores = new long[SaveLoad.MAX_PARTY_NUM];
		for(int i = 0;i < SaveLoad.MAX_PARTY_NUM;i++)
		{
			playerStatusList[i] = UnityEngine.Object.Instantiate (originalPlayerSpecialSkill);
			playerStatusList[i].transform.parent = playerBase;
			// Slots 0, 1 and 2 sit at x = -253, 0 and 253; a slot index above 2 keeps the position
			// it was cloned with.
			if(i == 0){
				playerStatusList[i].transform.localPosition = new UnityEngine.Vector3(-253f,SKILL_FIRST_POINT_Y,0);
			}else if(i == 1){
				playerStatusList[i].transform.localPosition = new UnityEngine.Vector3(0,SKILL_FIRST_POINT_Y,0);
			}else if(i == 2){
				playerStatusList[i].transform.localPosition = new UnityEngine.Vector3(253f,SKILL_FIRST_POINT_Y,0);
			}
			playerStatusList[i].transform.localScale = new UnityEngine.Vector3(1f,1f,1f);
			playerStatusList[i].gameObject.SetActive(false);
			UIButton button = playerStatusList[i].buttons[0];
			// The slot index is stored in the button name and parsed back in the handler, so the
			// handler knows which slot was pressed.
			button.name = i.ToString();
			button.onClick.Clear();
			button.onClick.Add(new EventDelegate(() => 
			{
				int index = int.Parse(button.name);
				// A tap while the special is not ready plays the buzzer. A tap while it is ready,
				// but whose reservation PlayerManager rejects, plays no sound.
				if(_special_SkillUseOk[index]){
					if(PlayerManager.GetInstance().StackSkillReservation(index,skillSpIndex[index])){
						SoundManager.main.Play(SoundManager.SOUND_TYPE.Speed,false,1f,0.8f);
					}
				}
				else{
					SoundManager.main.Play(SoundManager.SOUND_TYPE.Buzzer,false,1f,0.8f);
				}
			}));
			playerStatusList[i].labels[SCORE_LABEL].text = "0";
			// The viewer's constructor looks up and caches the PlayerManager player for slot i at
			// this moment, so players must already exist when this runs.
			skillViewerList.Add(new UI_Battle_SkillDelayViewer(i,playerStatusList[i].objs[SKILL_DELAY_OBJ],playerStatusList[i].objs[SKILL_ICON_ORIGINAL_OBJ].GetComponent<ViewLabels>()));
			playerStatusList[i].objs[SKILL_FLASH].gameObject.SetActive(false);

			// Stopping first keeps tweens from stacking. The panel then eases from -345 to -108
			// over one second with an easeOutBack overshoot.
			iTween.Stop(playerStatusList[i].gameObject);
			iTween.MoveTo(playerStatusList[i].gameObject,iTween.Hash("y",SKILL_NOT_POINT_Y,"time",1f,"easeType",iTween.EaseType.easeOutBack,"islocal",true));
		}
		originalPlayerSpecialSkill.gameObject.SetActive(false);
	}

	// プレイヤー登場
	public void SetPlayerName(int index,string charaIcon){
		playerStatusList[index].gameObject.SetActive(true);
		playerStatusList[index].sprites[SPRITE_CHARA_ICON].spriteName = charaIcon;
		skillViewerList[index].IconInit();
	}

	// スペシャルスキル
	public void SetPlayerSpecial(int index,float nowSp)
	{
		// The gauge runs from 0 to 100, so for example 75 fills the sprite to 0.75; negative
		// values are clamped to 0.
		float nowPer = nowSp / 100f;
		if(nowPer <= 0){
			nowPer = 0f;
		}
		ViewLabels labels = playerStatusList[index];
		labels.sprites[SPRITE_SP].fillAmount = nowPer;
		CharaBase chara = PlayerManager.GetInstance().GetPlayer(index);
		// The special is usable only when the gauge reaches 100 and the character reports skill 5
		// as selectable.
		if(nowSp >= 100f && chara.status.SkillSelectOk(5)){
			// The slide and flash start only on the change from not ready to ready, so calling
			// this every frame does not restart the tween; OnSkillButton still runs on each call.
			if(!_special_SkillUseOk[index]){
				iTween.Stop(labels.gameObject);
				iTween.MoveTo(labels.gameObject,iTween.Hash("y",SKILL_OK_POINT_Y,"time",0.4f,"easeType",iTween.EaseType.linear,"islocal",true));
				FlashIcon flashIcon = labels.sprites[SPRITE_SP].GetComponent<FlashIcon>();
				flashIcon.isOffFlash = false;
				labels.objs[SKILL_FLASH].gameObject.SetActive(true);
			}
			_special_SkillUseOk[index] = true;
			OnSkillButton(index);
		}else{
			if(_special_SkillUseOk[index]){
				iTween.Stop(labels.gameObject);
				iTween.MoveTo(labels.gameObject,iTween.Hash("y",SKILL_NOT_POINT_Y,"time",0.4f,"easeType",iTween.EaseType.linear,"islocal",true));
				FlashIcon flashIcon = labels.sprites[SPRITE_SP].GetComponent<FlashIcon>();
				flashIcon.isOffFlash = true;
				labels.objs[SKILL_FLASH].gameObject.SetActive(false);
			}
			_special_SkillUseOk[index] = false;
			OffSkillButton(index);
		}
	}

	// プレイヤースキル使用
	public void SetPlayerSkill(int index,int skillIndex,int CharaIndex){
		SkillSpOk[index] = true;
		skillSpIndex[index] = skillIndex;
	}
	// プレイヤースキル使用しない
	public void SettingNotUseSpecialSkill(int index){
		SkillSpOk[index] = false;
		playerStatusList[index].labels[SKILL_LABEL].text = "----";
		// A zero x scale collapses the gauge sprite to no width.
		playerStatusList[index].sprites[SPRITE_SP].transform.localScale = new UnityEngine.Vector3(0f,1f,1f);
		OffSkillButton(index);
	}

	private void OnSkillButton(int index){
		// Turning on whitens the button and reddens the label. OffSkillButton only dims the label
		// to half-transparent black and leaves the button colour unchanged.
		playerStatusList[index].buttons[0].GetComponent<UISprite>().color = new Color(1f,1f,1f);
		playerStatusList[index].labels[SKILL_LABEL].color = new Color(1f,0f,0f);
	}

	private void OffSkillButton(int index){
		playerStatusList[index].labels[SKILL_LABEL].color = new Color(0f,0f,0f,0.5f);
	}

	public void AddScore(int index,long score){
		// Scores accumulate per slot until ScoreInit zeroes them.
		scores[index] += score;
		playerStatusList[index].labels[SCORE_LABEL].text = scores[index].ToString();
	}
	public void ScoreInit(){
		for(int i = 0;i < scores.Length;i++){
			scores[i] = 0;
			playerStatusList[i].labels[SCORE_LABEL].text = "0";
		}
	}




}
