/*
 * Character-list window that toggles party membership when a character button is pushed. A
 * character not in the party fills the first empty slot, if there is one. A character already in
 * the party has its number label and marker sprite cleared and its slot emptied. Both paths update
 * UI_PARTY_SELECT and PartyMemberList, then raise OnCharaSelect before the base handling runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartySelectCharaWindow : PlayerSelectUIBase
{
    UI_PARTY_SELECT ui_PartySelect;
    public System.Action<int> OnCharaSelect;

    PartyMemberList partyMemberListManager;

    public PartySelectCharaWindow(GameObject window, UI_PARTY_SELECT partySelect,PartyMemberList memberList) : base(window)
    {
        ui_PartySelect = partySelect;
        partyMemberListManager = memberList;
    }

    public void InitPartyNumber()
    {
        // Label 1 on each button holds its party number, so clearing it on every button resets all
        // of them.
        foreach(ViewLabels buttonIcon in charaButtonIconList)
        {
            buttonIcon.labels[1].text = string.Empty;
        }
    }

    protected override void CharaButtonPush(int charaIndex)
    {
        //押されたキャラを含むかチェック
        List<int> nowPartyList = ui_PartySelect.GetNowPartyList();

        int nowPartyIndex = nowPartyList.FindIndex(x => x == charaIndex);

        //いるかチェック
        //いなかったら
        if (nowPartyIndex == -1)
        {
            //100があるかチェック
            int blankIndex = nowPartyList.FindIndex(x => x == SaveLoad.PARTY_EMPTY);

            //なかったら何もしない
            if (blankIndex != -1)
            {
                ui_PartySelect.SetNowPartyList(blankIndex, charaIndex);
                partyMemberListManager.UpdateMemberDisp(blankIndex, charaIndex);
            }
        }
        else
        {//いたら
            ErasePartyNumber(charaIndex);
            ui_PartySelect.SetNowPartyList(nowPartyIndex, SaveLoad.PARTY_EMPTY);
            partyMemberListManager.UpdateMemberDisp(nowPartyIndex, SaveLoad.PARTY_EMPTY);
        }

        // Raised even when the party was full and nothing changed.
        OnCharaSelect.Invoke(charaIndex);

        base.CharaButtonPush(charaIndex);
    }

    void ErasePartyNumber(int charaIndex)
    {
        charaButtonIconList[charaIndex].labels[1].text = string.Empty;
        charaButtonIconList[charaIndex].sprites[2].gameObject.SetActive(false);
    }
}
