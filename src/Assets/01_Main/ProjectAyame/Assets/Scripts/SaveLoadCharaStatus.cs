// SKELETON: 中身は issue「Save data」で書く
public class SaveLoadCharaStatus
{
	public void Add_player_Exps(int index, long exp) { throw new System.NotImplementedException(); }
	public long GetBeforePlayerNextExp(int index) { throw new System.NotImplementedException(); }
	public int GetPartyCharaId(int index) { throw new System.NotImplementedException(); }
	public long GetPlayerNextExp(int index) { throw new System.NotImplementedException(); }
	public long Get_player_Exps(int index) { throw new System.NotImplementedException(); }
	public int Get_player_Levels(int index) { throw new System.NotImplementedException(); }
}
