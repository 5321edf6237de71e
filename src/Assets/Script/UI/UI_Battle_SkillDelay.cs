/*
 * Shows recharge progress for four regular skills of one party member as a column of icons whose
 * fill grows while the skill cools down. The constructor caches the character from PlayerManager
 * and clones the icon template four times. IconInit hides the icons of skills at level 0.
 * UI_Battle_CharaStatus calls IconMove each frame, and it refreshes each fill from the character's
 * remaining delay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// スキル使用クールタイム
public class UI_Battle_SkillDelayViewer{

	private CharaBase _charaBase;
	private int charaIndex;

	List<ViewLabels> skillIcons;

	const int MAX_SKILL = 4; // 表示するスキルアイコンの数
	const int SKILL_SPRITE_MAIN = 0;
	/// <summary>
	/// Icon i shows skill SkillStartIndex + i, so the four icons cover skills 1 to 4.
	/// </summary>
	const int SkillStartIndex = 1;


	public UI_Battle_SkillDelayViewer(int index,GameObject skillDelayBase,ViewLabels skillIcon){
		charaIndex = index;
		_charaBase = PlayerManager.GetInstance().GetPlayer(charaIndex);
		skillIcons = new List<ViewLabels>();
		for(int i = 0;i < MAX_SKILL;i++){
			skillIcons.Add(UnityEngine.Object.Instantiate(skillIcon));
			skillIcons[i].transform.parent = skillDelayBase.transform;
			skillIcons[i].transform.localScale = new Vector3(1f,1f,1f);
			Vector3 pos = Vector3.zero;
			pos.x = 0;
			// The icons stack downward at y = -13, -39, -65 and -91.
			pos.y = -13 - i * 26;
			skillIcons[i].transform.localPosition = pos;
		}
		skillIcon.gameObject.SetActive(false);
	}

	// スキルアイコンリセット
	public void IconInit(){
		// Without a cached character, the icons keep the state of their template.
		if(_charaBase == null){ return; }
		for(int i = 0; i < MAX_SKILL; i++){
			int skillIndex = SkillStartIndex + i;
			if(_charaBase.getSkillLevel(skillIndex) == 0){
				skillIcons[i].sprites[SKILL_SPRITE_MAIN].gameObject.SetActive(false);
			}else{
				skillIcons[i].sprites[SKILL_SPRITE_MAIN].gameObject.SetActive(true);
			}
		}
	}

	// スキルアイコン動かす
	public void IconMove(){
		float randomSec = (UnityEngine.Random.Range(1.2f,2f));
		if(_charaBase == null){ return; }
		SkillFixingBase skillFix = _charaBase.skillFixingStatus;
		for(int i = 0; i < MAX_SKILL; i++){
			int skillIndex = SkillStartIndex + i;
			if(_charaBase.getSkillLevel(skillIndex) == 0){ continue; } // スキル持ってないならskip
			float delayVal = _charaBase.status.SkillDelay[SkillStartIndex + i];
			if(delayVal > 0) // ディレイ中なら
			{
				float maxVal = skillFix.getSkillFixingDelay((SkillStartIndex + i));
				// The fill is the fraction already recharged: a remaining delay of 3 out of a
				// maximum of 12 gives 1 - 3/12 = 0.75.
				skillIcons[i].sprites[SKILL_SPRITE_MAIN].fillAmount = 1f - delayVal / maxVal;
			}else{
				// Once the delay is over, an icon is full only if the skill is also selectable;
				// otherwise it stays empty.
				if(!_charaBase.status.SkillSelectOk(skillIndex)){
					skillIcons[i].sprites[SKILL_SPRITE_MAIN].fillAmount = 0f;	// スキルquestもらうの忘れてる
				}else{
					skillIcons[i].sprites[SKILL_SPRITE_MAIN].fillAmount = 1f;
				}
			}
		}
	}
}
