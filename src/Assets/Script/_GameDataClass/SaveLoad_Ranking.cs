/*
 * Converts ranking entries between a list of RankingData objects and the parallel per-field arrays
 * held on the shared SaveSystemData. There is one set of arrays for the Top ranking and one for
 * the Around ranking. The setters replace all six arrays with new ones sized to the list. The
 * getters build fresh RankingData objects from those arrays, so index i in every array belongs to
 * the same entry. The class also turns the party list into a digit string and parses such a string
 * back into a list of ids.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaveLoad_Ranking
{
	/// <summary>
	/// Save object passed to the constructor; every read and write goes to its Ranking_Top_* and
	/// Ranking_Around_* arrays.
	/// </summary>
	private SaveSystemData MySystemData;
	public SaveLoad_Ranking(SaveSystemData data)
	{
		MySystemData = data;
	}
	/// <summary>
	/// Holds one ranking row. Every property defaults to 0 or null, so a row built without setting
	/// Rank keeps Rank 0.
	/// </summary>
	public class RankingData{
		public RankingData(){
		}
		public long Id{
			get;
			set;	
		}
		public string Name{
			get;
			set;	
		}
		public long Score{
			get;
			set;	
		}
		public long BattlePower{
			get;
			set;	
		}
		public string Party{
			get;
			set;	
		}
		public long Rank{
			get;
			set;	
		}
	}
    /// <summary>
    /// Replaces the six Top arrays rather than filling them. An empty list leaves all six at length
    /// 0, and a shorter list drops older entries. A null list throws at Count.
    /// </summary>
    public void SetTopRanking(List<RankingData> ranking) {
        int num = ranking.Count;
        MySystemData.Ranking_Top_Id = new long[num];
        MySystemData.Ranking_Top_Name = new string[num];
        MySystemData.Ranking_Top_Score = new long[num];
        MySystemData.Ranking_Top_BattlePower = new long[num];
        MySystemData.Ranking_Top_Party = new string[num];
        MySystemData.Ranking_Top_Rank = new long[num];
        for (int i = 0; i < num; i++) {
            MySystemData.Ranking_Top_Id[i] = ranking[i].Id;
            MySystemData.Ranking_Top_Name[i] = ranking[i].Name;
            MySystemData.Ranking_Top_Score[i] = ranking[i].Score;
            MySystemData.Ranking_Top_BattlePower[i] = ranking[i].BattlePower;
            MySystemData.Ranking_Top_Party[i] = ranking[i].Party;
            MySystemData.Ranking_Top_Rank[i] = ranking[i].Rank;
        }
    }
	/// <summary>
	/// The entry count comes from the Id array alone, so the other Top arrays must be at least as
	/// long. SetTopRanking ensures this by allocating all six at the same size.
	/// </summary>
	public RankingData[] GetTopRanking(){
		RankingData[] ret = new RankingData[MySystemData.Ranking_Top_Id.Length];
		for(int i = 0; i < ret.Length; i++){
			ret[i] = new RankingData();
			ret[i].Id = MySystemData.Ranking_Top_Id[i];
			ret[i].Name = MySystemData.Ranking_Top_Name[i];
			ret[i].Score = MySystemData.Ranking_Top_Score[i];
			ret[i].BattlePower = MySystemData.Ranking_Top_BattlePower[i];
			ret[i].Party = MySystemData.Ranking_Top_Party[i];
			ret[i].Rank = MySystemData.Ranking_Top_Rank[i];
		}
		return ret;
	}
    /// <summary>
    /// Writes the Around arrays the same way. WebApi calls this with Rank values already shifted to
    /// the player's position.
    /// </summary>
    public void SetAroundRanking(List<RankingData> ranking) {
        int num = ranking.Count;
        MySystemData.Ranking_Around_Id = new long[num];
        MySystemData.Ranking_Around_Name = new string[num];
        MySystemData.Ranking_Around_Score = new long[num];
        MySystemData.Ranking_Around_BattlePower = new long[num];
        MySystemData.Ranking_Around_Party = new string[num];
        MySystemData.Ranking_Around_Rank = new long[num];
        for (int i = 0; i < num; i++) {
            MySystemData.Ranking_Around_Id[i] = ranking[i].Id;
            MySystemData.Ranking_Around_Name[i] = ranking[i].Name;
            MySystemData.Ranking_Around_Score[i] = ranking[i].Score;
            MySystemData.Ranking_Around_BattlePower[i] = ranking[i].BattlePower;
            MySystemData.Ranking_Around_Party[i] = ranking[i].Party;
            MySystemData.Ranking_Around_Rank[i] = ranking[i].Rank;
        }
    }
	public RankingData[] GetAroundRanking(){
		RankingData[] ret = new RankingData[MySystemData.Ranking_Around_Id.Length];
		for(int i = 0; i < ret.Length; i++){
			ret[i] = new RankingData();
			ret[i].Id = MySystemData.Ranking_Around_Id[i];
			ret[i].Name = MySystemData.Ranking_Around_Name[i];
			ret[i].Score = MySystemData.Ranking_Around_Score[i];
			ret[i].BattlePower = MySystemData.Ranking_Around_BattlePower[i];
			ret[i].Party = MySystemData.Ranking_Around_Party[i];
			ret[i].Rank = MySystemData.Ranking_Around_Rank[i];
        }
        return ret;
    }
    /// <summary>
    /// Concatenates each party id's decimal digits with no separator, so a party of 3, 0, 12 gives
    /// "3012". The parser below reads one character per member, so only single-digit ids
    /// round-trip.
    /// </summary>
    public string MakeRankingPartyText() {
        string ret = string.Empty;

        foreach (int i in MySystemData.party_List) {
            ret += i.ToString();
        }

        return ret;
    }

    /// <summary>
    /// Reads exactly SaveLoad.MAX_PARTY_NUM characters, one id per character. A short or null
    /// string, or a non-digit character, logs an error and adds 0 for that slot, so the result
    /// always has MAX_PARTY_NUM items. With text "305" and three slots, the list is 3, 0, 5.
    /// </summary>
    public static List<int> ConvertRankingPartyTextToIdList(string text) {
        List<int> listRet = new List<int>();
        for (int i = 0; i < SaveLoad.MAX_PARTY_NUM; i++) {
            try {
                listRet.Add(int.Parse(text[i].ToString()));
            }
            catch {
                Debug.LogError("ConvertRankingPartyTextToIdList Error i " + i + "text " + text);
                listRet.Add(0);
            }
        }

        return listRet;
    }
}
