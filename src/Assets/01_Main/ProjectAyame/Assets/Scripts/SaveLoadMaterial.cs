// SKELETON: 中身は issue「Save data」で書く
public class SaveLoadMaterial
{
	public void AddCristal(long n) { throw new System.NotImplementedException(); }
	public void AddScore(long n) { throw new System.NotImplementedException(); }
	public void AddSkillBock(int kind, int n) { throw new System.NotImplementedException(); }
	public long CalculationAddGold(long gold, int par) { throw new System.NotImplementedException(); }
	public long CalculationAddGold(long gold, int par, bool flag) { throw new System.NotImplementedException(); }
	public long GetCristal() { throw new System.NotImplementedException(); }
	public long GetScore() { throw new System.NotImplementedException(); }
	public long GetSkillBock(int kind) { throw new System.NotImplementedException(); }
	public bool IsHaveSkillBock() { throw new System.NotImplementedException(); }
	public bool IsMovieShow() { throw new System.NotImplementedException(); }
	public bool IsRankingPresent() { throw new System.NotImplementedException(); }
	public void SetMovieShowTime() { throw new System.NotImplementedException(); }
	public void SettingRankingPresentTimer() { throw new System.NotImplementedException(); }
	public void addGold(long n) { throw new System.NotImplementedException(); }
	public void delGold(int n) { throw new System.NotImplementedException(); }
	public long getGold() { throw new System.NotImplementedException(); }
}
