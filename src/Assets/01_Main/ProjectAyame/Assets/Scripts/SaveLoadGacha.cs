// SKELETON: 中身は issue「Save data」で書く
public class SaveLoadGacha
{
	int freeGachaNum = 1;
	public int GetFreeGachaNum() { return freeGachaNum; }
	public bool IsFreeGachaOk() { return freeGachaNum > 0; }
	public void ResetFreeGachaNum() { throw new System.NotImplementedException(); }
	public void UpdateFreeGachaNUM() { throw new System.NotImplementedException(); }
}
