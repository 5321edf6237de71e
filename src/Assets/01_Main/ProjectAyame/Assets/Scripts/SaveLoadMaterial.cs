// SKELETON: 中身は issue「Save data」で書く
public class SaveLoadMaterial
{
	long cristal, score, rankingPresentTime;
	long[] skillBock = new long[5];
	public void AddCristal(long n) { throw new System.NotImplementedException(); }
	public void AddScore(long n) { throw new System.NotImplementedException(); }
	public void AddSkillBock(int kind, int n) { throw new System.NotImplementedException(); }
	public long CalculationAddGold(long gold, int par) { throw new System.NotImplementedException(); }
	public long CalculationAddGold(long gold, int par, bool flag) { throw new System.NotImplementedException(); }
	public long GetCristal() { return cristal; }
	public long GetScore() { return score; }
	public long GetSkillBock(int kind) { throw new System.NotImplementedException(); }
	public bool IsHaveSkillBock() { return System.Array.Exists(skillBock, x => x > 0); }
	public bool IsMovieShow() { throw new System.NotImplementedException(); }
	public bool IsRankingPresent() { return rankingPresentTime <= System.DateTime.Now.Ticks; }
	public void SetMovieShowTime() { throw new System.NotImplementedException(); }
	public void SettingRankingPresentTimer() { throw new System.NotImplementedException(); }
	public void addGold(long n) { throw new System.NotImplementedException(); }
	public void delGold(int n) { throw new System.NotImplementedException(); }
	public long getGold() { throw new System.NotImplementedException(); }
}
