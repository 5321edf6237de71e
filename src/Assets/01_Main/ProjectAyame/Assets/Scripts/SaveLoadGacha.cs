// SKELETON: 中身は issue「Save data」で書く
public class SaveLoadGacha
{
	public int GetFreeGachaNum() { throw new System.NotImplementedException(); }
	public bool IsFreeGachaOk() { throw new System.NotImplementedException(); }
	public void ResetFreeGachaNum() { throw new System.NotImplementedException(); }
	public void UpdateFreeGachaNUM() { throw new System.NotImplementedException(); }
}
