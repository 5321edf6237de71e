/*
 * Shows the current party slots at the top of the party screen, one icon per slot, cloned from a
 * template on first use. UpdateMemberDisp builds the icons lazily, then shows either an empty
 * marker or the character's name, level and icon for a slot. Tapping a filled slot sends that
 * character back through PartySelectButtonsManager, clears the slot in UI_PARTY_SELECT and redraws
 * it as empty.
 */
using UnityEngine;
using SmoothMoves;
/// <summary>
/// パーティにいるメンバー画像と名前が更新されるたんびに表示更新する
/// </summary>
public class PartyMemberList : MonoBehaviour {

	[SerializeField]
	private ViewLabels OriginalPartyIcon;

	UI_PARTY_SELECT ui_PartySelect;

	PartySelectButtonsManager partySelectButtonsManager;

	System.Collections.Generic.List<ViewLabels> memberIconList;

    /// <summary>
    /// These are indices into the labels, sprites, buttons and objs arrays of each cloned
    /// ViewLabels icon.
    /// </summary>
    const int Label_Index = 0;
    const int Label_Name = 1;
    const int Label_Level = 2;

    const int Sprite_CharaIcon = 0;

    const int Button_Member = 0;

    const int Object_Button = 0;
    const int Object_None = 1;

    /// <summary>
    /// Set once the icons exist, so setup runs only once.
    /// </summary>
    bool isFirstOpen;

    void FirstSetting()
    {
        if (isFirstOpen)
        {
            return;
        }
        isFirstOpen = true;

        ui_PartySelect = UI_PARTY_SELECT.main;
        partySelectButtonsManager = ui_PartySelect.GetPartySelectButtonsManager();

        memberIconList=new System.Collections.Generic.List<ViewLabels>();

        // Slots are laid out 200 apart starting at -200, so the first three slots sit at -200, 0
        // and 200.
        for (int a = 0; a < SaveLoad.MAX_PARTY_NUM; a++)
        {
            ViewLabels memberObj = Instantiate(OriginalPartyIcon);

            //番号をセットする。
            memberObj.labels[Label_Index].text = (a + 1).ToString();

            memberObj.transform.parent = this.transform;

            Vector3 movePos = memberObj.transform.localPosition;
            movePos.x = -200 + 200 * a;
            movePos.y = 0;

            memberObj.transform.localPosition = movePos;
            memberObj.transform.localScale = new Vector3(1, 1, 1);

            // The slot index is stored in the button name and parsed back when the button is
            // clicked.
            memberObj.buttons[Button_Member].name = string.Empty + a;
            memberObj.buttons[Button_Member].onClick.Clear();
            memberObj.buttons[Button_Member].onClick.Add(new EventDelegate(() =>
            {
                int charaIndex = int.Parse(memberObj.buttons[Button_Member].name);

                int charaKind = ui_PartySelect.GetNowPartyList()[charaIndex];

                //100以外の時だけ反応する
                if (charaKind != SaveLoad.PARTY_EMPTY)
                {
                    SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1.0f, 0.8f);

                    //ボタン非表示状態に戻ってもらって
                    partySelectButtonsManager.ReturnCharacter(charaKind);
                    //そのキャラの登録解除
                    ui_PartySelect.SetNowPartyList(charaIndex, SaveLoad.PARTY_EMPTY);
                    UpdateMemberDisp(charaIndex, SaveLoad.PARTY_EMPTY);
                }
            }));

            memberIconList.Add(memberObj);
        }

        // The template is destroyed after cloning, so the icons can only be built once; the flag
        // above guarantees that.
        Destroy(OriginalPartyIcon.gameObject);
    }

    public void UpdateMemberDisp(int index, int kind)
    {
        // Builds the icons the first time any slot is drawn, so UI_PARTY_SELECT.main must already
        // be set by then.
        FirstSetting();

        ViewLabels viewObj = memberIconList[index];
        
        //選出されてなかったらNoneにしてやる
        if (kind == SaveLoad.PARTY_EMPTY)
        {
            viewObj.objs[Object_Button].gameObject.SetActive(false);
            viewObj.objs[Object_None].gameObject.SetActive(true);
            return;
        }

        viewObj.objs[Object_Button].gameObject.SetActive(true);
        viewObj.objs[Object_None].gameObject.SetActive(false);

        // kind serves both as the character kind cast for skill data and as the key for the saved
        // level.
        SkillFixingBase charaSkill = SkillStatusFixingManager.getInstance().getSkillData((SkillStatusFixingManager.CHARA_KIND)kind);
        string playerName = charaSkill.player_name;

        viewObj.labels[Label_Name].text = playerName;
        viewObj.labels[Label_Level].text = "Lv" + GameManager.getInstance().charaStatusSaveData.Get_player_Levels(kind);

        viewObj.sprites[Sprite_CharaIcon].spriteName = charaSkill.charaIcon;
    }
}
