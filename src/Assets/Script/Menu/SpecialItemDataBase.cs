// SKELETON: 中身は各 issue で書く
using UnityEngine;
using System.Collections.Generic;

public class SpecialItemDataBase
{
	public int GetAddDamage(int chara) { throw new System.NotImplementedException(); }
	public float[] GetAddHp() { throw new System.NotImplementedException(); }
	public float GetAddHp(int chara) { throw new System.NotImplementedException(); }
	public float[] GetAddPower() { throw new System.NotImplementedException(); }
	public float GetAddPower(int chara) { throw new System.NotImplementedException(); }
	public int GetAllAddDamage() { throw new System.NotImplementedException(); }
	public float GetAllAddHP() { throw new System.NotImplementedException(); }
	public float GetAllAddPower() { throw new System.NotImplementedException(); }
	public float GetAllItemPercent() { throw new System.NotImplementedException(); }
	public long GetExpUp() { throw new System.NotImplementedException(); }
	public SpecialItemBase GetItemData(int id) { throw new System.NotImplementedException(); }
	public List<SpecialItemBase> GetItemDataToPlace(SpecialItemBase.SPECIAL_ITEM_PLACE place) { throw new System.NotImplementedException(); }
	public float GetItemPlacePercent(SpecialItemBase.SPECIAL_ITEM_PLACE place) { throw new System.NotImplementedException(); }
	public float GetPlayerHp() { throw new System.NotImplementedException(); }
	public float GetSpecialItemPower(int id) { throw new System.NotImplementedException(); }
	public void UpdateSpecialItemData() { throw new System.NotImplementedException(); }
}
