/*
 * Talks to the ranking server through coroutines run on the MonoBehaviour passed in. If no player
 * id is stored (-1), RankingUpdate first obtains one through FirstCreate. Otherwise it posts the
 * player's data, stores the returned rank and user count, then fetches the top list and the list
 * around the player into SaveLoad.RankingData. Every request carries a Basic Authorization header.
 * Failures end the coroutine quietly, logging only in debug builds, and GetRankingSuccess can be
 * polled to learn when a flow finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class WebApi
{
    /// <summary>
    /// Cleared at the start of each flow. It becomes true only when RankingGetterService or
    /// getVarsion runs to its end, which a caught parse error does not prevent but a request error
    /// does.
    /// </summary>
    private bool _loadSuccess;
    /// <summary>
    /// Form field names sent to the server, also used as keys when reading JSON ranking rows.
    /// </summary>
    private const string Id_path = "Id";
    private const string Name_path = "Name";
    private const string Score_path = "Score";
    private const string BattlePower_path = "BattlePower";
    private const string Party_path = "Party";
    private const string Tutorial_path = "Tutorial";
    private const string BossKill_path = "BossKill";
    private const string Kakin_path = "Kakin";

    private MonoBehaviour _monoBehaviour;

    public WebApi(MonoBehaviour mono) {
        _monoBehaviour = mono;
    }

    /// <summary>
    /// An id of -1 means the player has no server id yet.
    /// </summary>
    public void RankingUpdate() {
        _loadSuccess = false;
        if (SaveLoad.MySystemData.getID() == -1) {
            _monoBehaviour.StartCoroutine(FirstCreate());
        }
        else {
            _monoBehaviour.StartCoroutine(RankingUpdateService());
        }
    }

    public void TestAddRanking() {
        _monoBehaviour.StartCoroutine(TestRanking());
    }

    /// <summary>
    /// Sends two zero bytes and only logs on success; the reply body is not used.
    /// </summary>
    IEnumerator TestRanking() {

        string url = @"http://ranking.example/kaihatu/yudora/Yudora_TestRanking.php";
        byte[] rawData = new byte[2] ;

        WWW www = new WWW(url, rawData, getPassHeader());

        yield return www;

        try {
            if (www == null) yield break;
            if (www.error != null) yield break;
            Library.LogNumber("Test OK ", 3);
        }
        catch(System.Exception e){
            if (Library.DEBUG) { 
                Debug.LogError(e!=null ? e.Message : "<null>");
            }
        }
    }

    /// <summary>
    /// Adds the id, party digit string, name, battle power, score, tutorial, boss kill and Kakin
    /// values to the given form and returns that same form.
    /// </summary>
    private WWWForm MakeSendDataForm(WWWForm baseData) {
        baseData.AddField(Id_path, string.Empty + SaveLoad.MySystemData.getID());
        baseData.AddField(Party_path, string.Empty + SaveLoad.RankingData.MakeRankingPartyText()); 
        baseData.AddField(Name_path, SaveLoad.MySystemData.name);
        baseData.AddField(BattlePower_path, SaveLoad.CalculationBattlePoint().ToString());
        baseData.AddField(Score_path, SaveLoad.MaterialData.GetScore().ToString());
        baseData.AddField(Tutorial_path, SaveLoad.GetTutorialHelp());
        baseData.AddField(BossKill_path, SaveLoad.MySystemData.GetBossKill());
        baseData.AddField(Kakin_path, SaveLoad.MySystemData.GetKakinCristal());

        return baseData;
    }
    /// <summary>
    /// Stops at once if an id already exists. The reply body is parsed as an integer: -1 starts
    /// this coroutine again, and any other value is saved as the id before RankingUpdate runs,
    /// which now goes to RankingUpdateService. A non-numeric reply throws at int.Parse and ends the
    /// flow.
    /// </summary>
    private IEnumerator FirstCreate() {
        if (SaveLoad.MySystemData.getID() != -1) {
            yield break;
        }

        _loadSuccess = false;
        string url = @"http://ranking.example/kaihatu/yudora/Yudora_idCreate.php";

        WWWForm form = new WWWForm();
        form = MakeSendDataForm(form);
        byte[] rawData = form.data;

        WWW www = new WWW(url, rawData, getPassHeader());

        yield return www;

        try {
            if (www == null) yield break;
            if (www.error != null) yield break;
            string text = System.Text.Encoding.GetEncoding("utf-8").GetString(www.bytes);
            Library.LogNumber("get_text" + text, 20);
            if (int.Parse(text) == -1) {
                _monoBehaviour.StartCoroutine(FirstCreate());
            }
            else {
                Library.LogNumber("OK", 20);
                SaveLoad.MySystemData.setID(int.Parse(text));
                SaveLoad.SaveAll();
                RankingUpdate();
            }

        }
        catch(System.Exception e) {
            if (Library.DEBUG) {
                Debug.LogError(e!=null ? e.Message : "<null>");
                Library.LogNumber("ERR " + e.Message, 20);
            }
        }

    }

    /// <summary>
    /// Expects a reply of the form "rank/maxUser", so "12/340" stores rank 12 of 340 users. A rank
    /// of -1 clears the stored id and requests a new one through FirstCreate; otherwise the ranking
    /// lists are fetched next.
    /// </summary>
    private IEnumerator RankingUpdateService() {
        _loadSuccess = false;
        Library.LogNumber("RankingUpdateService", 10);
        string url = @"http://ranking.example/kaihatu/yudora/Yudora_postRanking.php";

        WWWForm form = new WWWForm();
        form = MakeSendDataForm(form);
        byte[] rawData = form.data;

        WWW www = new WWW(url, rawData, getPassHeader());

        yield return www;

        try {
            if (www == null) yield break;
            if (www.error != null) yield break;
            string text = System.Text.Encoding.GetEncoding("utf-8").GetString(www.bytes);

            string[] splitText = text.Split('/');
            int rank = int.Parse(splitText[0]);
            int maxUser = int.Parse(splitText[1]);

            if (rank == -1) {
                SaveLoad.MySystemData.setID(-1);
                _monoBehaviour.StartCoroutine(FirstCreate());
                yield break;
            }
            else {
                SaveLoad.MySystemData.setRank(rank);
                SaveLoad.MySystemData.SetMaxUser(maxUser);
                _monoBehaviour.StartCoroutine(RankingGetterService());
            }

        }
        catch(System.Exception e) {
            if (Library.DEBUG) {
                Debug.LogError(e!=null ? e.Message : "<null>");
            }
        }
    }

    private IEnumerator RankingGetterService() {
        Library.LogNumber("RankingGetterService", 20);
        
        // Two passes: pass 0 fetches the top list and pass 1 the list around the player. A failed
        // request ends the whole coroutine, so the save and success flag below are skipped.
        for (int accessNum = 0; accessNum < 2; accessNum++) {
            string url = string.Empty;
            if (accessNum == 0) {
                url = @"http://ranking.example/kaihatu/yudora/Yudora_getRanking.php";
            }
            else if (accessNum == 1) {
                url = @"http://ranking.example/kaihatu/yudora/Yudora_getRankingMy.php";
            }

             byte[] rawData = new byte[0];

             WWWForm form = new WWWForm();
             form.AddField("id", SaveLoad.MySystemData.getID());
             rawData = form.data;
            
             WWW www = new WWW(url, rawData, getPassHeader());


             yield return www;
            
            try {
                Library.LogNumber("RankingGetterService2", 20);
                if (www == null) {
                    Library.LogNumber("RankingGetterService2-1", 20);
                    yield break;
                }
                if (www.error != null) {
                    Library.LogNumber("RankingGetterService2-2" + www.error, 20);
                    yield break;
                }
                Library.LogNumber("RankingGetterService3", 20);
                
                Library.LogNumber("RankingGetterService4", 20);
                // The reply is a JSON array of objects whose values are strings; rankDataSetting
                // parses each one.
                IList ilist  = (IList)MiniJSON.Json.Deserialize(www.text);

                if (ilist == null) {
                    yield break;
                }

                List<SaveLoad_Ranking.RankingData> rankingList = new List<SaveLoad_Ranking.RankingData>();
                // Rows get ranks 1, 2, 3 in reply order. me records the index of the row whose id
                // matches the player's, and stays 0 if none does.
                int i = 0;
                int me = 0;
                foreach (IDictionary data in ilist) {
                    SaveLoad_Ranking.RankingData rankingData = rankDataSetting(data);
                    rankingData.Rank = i + 1;
                    if (SaveLoad.MySystemData.getID() == rankingData.Id) {
                        me = i;
                    }
                    rankingList.Add(rankingData);
                    i++;
                }

                // For the around list, ranks are shifted so the player's row gets the stored rank.
                // For example, with rank 50 and the player at index 2, rows 0 to 4 become 48 to
                // 52.
                if (accessNum == 1) {
                    for (int k = 0; k < rankingList.Count; k++) {
                        rankingList[k].Rank = (k - me) + SaveLoad.MySystemData.getRanking();
                    }
                }

                if (accessNum == 0) {
                    SaveLoad.RankingData.SetTopRanking(rankingList);
                }
                else if (accessNum == 1) {
                    SaveLoad.RankingData.SetAroundRanking(rankingList);
                }
            }
            catch(System.Exception e) {
                if (Library.DEBUG) {
                    Library.LogNumber("RankingGetterService err " + e.Message, 20);

                    Debug.LogError(e!=null ? e.Message : "<null>"); 
                }
            }
        }


        // Reached after both passes unless a request failed; an exception caught inside a pass
        // only skips storing that list.
        SaveLoad.MySystemData.setFirstLoad(1);
        SaveLoad.SaveAll();
        _loadSuccess = true;
    }

    /// <summary>
    /// Id, Score and BattlePower arrive as strings and are parsed to long. A missing or non-numeric
    /// field throws, and the caller's catch abandons the whole list. The caller sets Rank.
    /// </summary>
    private SaveLoad_Ranking.RankingData rankDataSetting(IDictionary param) {
        return new SaveLoad_Ranking.RankingData() {
            Id = long.Parse((string)param[Id_path]), 
            Name = (string)param[Name_path],
            Party = (string)param[Party_path],
            Score = long.Parse((string)param[Score_path]),
            BattlePower = long.Parse((string)param[BattlePower_path])
        };
    }

    /// <summary>
    /// Builds a row with Id -1 and every other field at its default.
    /// </summary>
    private SaveLoad_Ranking.RankingData RankDataInit() {
        return new SaveLoad_Ranking.RankingData() { Id = -1 };
    }

    /// <summary>
    /// A public coroutine that the caller starts itself. CONFIG_GUM_GETCHECK is set to 0 before
    /// waiting, so it stays 0 unless the reply parses as an integer; in that case the integer is
    /// stored and saved.
    /// </summary>
    public IEnumerator getVarsion() {
        _loadSuccess = false;
        string url = @"http://ranking.example/kaihatu/yudora/Yudora_VarSend.php";
        byte[] rawData = new byte[2] ;

        WWW www = new WWW(url, rawData, getPassHeader());
        SaveLoad.MySystemData.saveDataVal[(int)SaveLoad.SAVE_KIND.CONFIG_GUM_GETCHECK] = 0;
        yield return www;

        try {
            if (www == null) yield break;
            if (www.error != null) yield break;
            string text = System.Text.Encoding.GetEncoding("utf-8").GetString(www.bytes);
            Library.LogNumber("get_text " + text, 3);
            SaveLoad.MySystemData.saveDataVal[(int)SaveLoad.SAVE_KIND.CONFIG_GUM_GETCHECK] = int.Parse(text);
            SaveLoad.SaveAll();
        }
        catch(System.Exception e){
            if (Library.DEBUG) { 
                Debug.LogError(e!=null ? e.Message : "<null>");
            }
        }
        _loadSuccess = true;
    }

    public bool GetRankingSuccess() {
        return _loadSuccess;
    }
    /// <summary>
    /// Builds a new header dictionary for each request, holding a Basic Authorization value made by
    /// Base64-encoding a fixed ASCII credential string.
    /// </summary>
    private Dictionary<string, string> getPassHeader() {
        Dictionary<string, string> _headers = new Dictionary<string, string>();
        _headers["Authorization"] = "Basic " + System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("USERNAME:PASSWORD"));
        return _headers;
    }

}
