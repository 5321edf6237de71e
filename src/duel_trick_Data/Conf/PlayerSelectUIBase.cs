// SKELETON: 中身は各 issue で書く
using UnityEngine;
using System.Collections.Generic;

public class PlayerSelectUIBase
{
	protected List<ViewLabels> charaButtonIconList;
	public PlayerSelectUIBase(GameObject window) { throw new System.NotImplementedException(); }
	protected virtual void CharaButtonPush(int charaID) { throw new System.NotImplementedException(); }
	protected virtual void SettingActionMark(int charaID) { throw new System.NotImplementedException(); }
	protected virtual string SettingStatusText(int charaID) { throw new System.NotImplementedException(); }
	public virtual void OnWindow() { throw new System.NotImplementedException(); }
	public virtual void OffWindow() { throw new System.NotImplementedException(); }
	public void SkillLearning(int charaID, string text) { throw new System.NotImplementedException(); }
	public void SortPartyMember() { throw new System.NotImplementedException(); }
	public void UpdateCharaWindow() { throw new System.NotImplementedException(); }
}
