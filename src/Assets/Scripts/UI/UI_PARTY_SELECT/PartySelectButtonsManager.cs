/*
 * Builds seven character buttons in a four-column grid and a matching set of animated character
 * bones; the button index is both the character kind and the bone index. Clicking a button reports
 * the choice through OnCharaSelect. If that character is not yet in the party and a slot is empty,
 * it fills the first empty slot via UI_PARTY_SELECT, redraws it in PartyMemberList and runs the
 * bone down to that slot. The public FirstSetting overload must be called first so the references
 * used at click time are set. SettingClear snaps the bones back to their recorded home points.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 中央のボタン7つ
/// </summary>
public class PartySelectButtonsManager : MonoBehaviour
{
    [SerializeField]
    UIButton buttonOriginal;

    System.Collections.Generic.List<UIButton> buttonList;

    PartyMemberList partyMemberListManager;

    UI_PARTY_SELECT ui_PartySelect;

    public System.Action<int> OnCharaSelect;

    int nowSelect=-1;

    /// <summary>
    /// Home position of each bone, recorded at setup and used by SettingClear and ReturnCharacter.
    /// </summary>
    List<Vector3> _firstPointList;

    bool isFirstSetting=false;

    UICharacterAnimationMaker _uiCharacterAnimationMaker;

    void FirstSetting()
    {
        if (isFirstSetting)
        {
            return;
        }

        _uiCharacterAnimationMaker = GetComponent<UICharacterAnimationMaker>();
        _uiCharacterAnimationMaker.CharacterFirstSetting();

        isFirstSetting = true;
        _firstPointList = new List<Vector3>();

        for (int a = 0; a < 7; a++)
        {
            UIButton buttonObject = Instantiate(buttonOriginal);

            // Grid cell from the index: a=5 gives column 1, row 1, so that button sits at (-70,
            // -90).
            int x = a % 4;
            int y = a / 4;

            buttonObject.transform.parent = this.transform;

            buttonObject.transform.localScale = new Vector3(1,1,1);
            buttonObject.transform.localPosition = new Vector3(-210+(x*140), 65-(y*155), 0);

            buttonObject.onClick.Clear();
            buttonObject.name = string.Empty + a;

            buttonObject.onClick.Add(new EventDelegate(() =>
            {
                SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1.0f, 0.8f);

                int selectIndex = int.Parse(buttonObject.name);

                // A handler must be subscribed before the first click; UI_PARTY_SELECT subscribes
                // in OnStart.
                OnCharaSelect.Invoke(selectIndex);

                nowSelect = selectIndex;

                List<int> list = ui_PartySelect.GetNowPartyList();

                // A character already in the party takes no action here. For a new character, the
                // first empty slot is filled only if one exists.
                int nowPartyIndex = list.FindIndex(u => u == selectIndex);

                //いるかチェック
                //いなかったら
                if (nowPartyIndex == -1)
                {
                    //100があるかチェック
                    int blankIndex=list.FindIndex(u => u == SaveLoad.PARTY_EMPTY);

                    //なかったら何もしない
                    if (blankIndex != -1)
                    {
                        ui_PartySelect.SetNowPartyList(blankIndex, selectIndex);
                        partyMemberListManager.UpdateMemberDisp(blankIndex, selectIndex);

                        //ここに移動して
                        GoPartyPosition(nowSelect, blankIndex);
                    }
                }
                else
                {//いたら

                }

                nowSelect = selectIndex;

            }));

            // Bones use a wider grid, 600 apart starting at (-900, 200), and this spot becomes
            // each bone's home point.
            _uiCharacterAnimationMaker.CharaAnimeList[a].transform.localPosition
                = new Vector3(-900 + (x*600), 200 - (y * 600), 0);

            _firstPointList.Add(_uiCharacterAnimationMaker.CharaAnimeList[a].transform.localPosition);
        }

        buttonOriginal.gameObject.SetActive(false);
    }

    public void FirstSetting(UI_PARTY_SELECT partyMain,PartyMemberList memberList)
    {
        ui_PartySelect = partyMain;
        partyMemberListManager = memberList;
        FirstSetting();
    }

    public void SettingClear()
    {
        nowSelect = -1;

        for (int a = 0; a < 7; a++)
        {
            // Positions snap back without a tween, and the current animation is left unchanged.
            _uiCharacterAnimationMaker.CharaAnimeList[a].transform.localPosition = _firstPointList[a];
            iTween.Stop(_uiCharacterAnimationMaker.CharaAnimeList[a].gameObject);
        }
    }

    //ボタン非表示状態に戻ってもらって
    public void ReturnCharacter(int charaIndex)
    {
        //ボタン非表示状態に戻ってもらって
        GoTargetMove(_firstPointList[charaIndex], charaIndex);
    }

    void GoPartyPosition(int charaIndex,int partyIndex)
    {
        // Party slots 0, 1 and 2 map to x values of -850, 0 and 850, all at y -1300.
        float x = -850 + (partyIndex) *850;
        float y = -1300;

        Vector3 targetPoint = new Vector3(x, y);

        GoTargetMove(targetPoint,charaIndex);
    }

    void GoTargetMove(Vector3 targetPoint,int charaIndex)
    {
        animeBase bone = _uiCharacterAnimationMaker.CharaAnimeList[charaIndex];

        // Duration is distance divided by 2000, giving a constant 2000 units per second. From
        // (-900, 200) to slot 0 is about 1501 units, so the move takes about 0.75 seconds.
        // Vector2.Distance ignores z.
        float dis = Vector2.Distance(
           targetPoint,
           bone.transform.localPosition);

        // Stopping first replaces any move already in flight, so two tweens never drive the same
        // bone.
        iTween.Stop(bone.gameObject);

        // iTween calls CompleteHandler on this object with the index, which switches the bone from
        // the dash animation back to wait.
        iTween.MoveTo(bone.gameObject,
            iTween.Hash("position", targetPoint, "time", dis / 2000, "easeType"
            , iTween.EaseType.linear,
            "islocal", true,
                "oncomplete", "CompleteHandler",
                "oncompletetarget", this.gameObject,
                "oncompleteparams",charaIndex));

        bone.ChangeAnimeation(animeBase.AnimeType.dash, false, false, false);
    }

    void CompleteHandler(int index)
    {
        _uiCharacterAnimationMaker.CharaAnimeList[index].ChangeAnimeation(animeBase.AnimeType.wait, false, false, false);
    }
}
