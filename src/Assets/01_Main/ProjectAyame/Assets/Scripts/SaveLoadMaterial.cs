// SKELETON: 中身は issue「Save data」で書く
public class SaveLoadMaterial
{
	long cristal;
	public void AddCristal(long n) { cristal += n; }
	public void AddScore(long n) { throw new System.NotImplementedException(); }
	public void AddSkillBock(int kind, int n) { throw new System.NotImplementedException(); }
	public long CalculationAddGold(long gold, int par) { throw new System.NotImplementedException(); }
	public long CalculationAddGold(long gold, int par, bool flag) { throw new System.NotImplementedException(); }
	public long GetCristal() { return cristal; }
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
