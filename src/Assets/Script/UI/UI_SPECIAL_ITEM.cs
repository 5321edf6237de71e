/*
 * Shows the special-item collection screen. OnStart wires the turn, close and parameter buttons,
 * builds 18 place tabs and 15 icon slots from templates, and fills them. OpenMove refreshes both
 * views and copies the current party list. Pressing a tab sets _selectItemPlace and refills the
 * slots, and pressing a slot writes that item's details to detailLabel. Closing opens UI_YADO.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_SPECIAL_ITEM : UIBase
{
    public static UI_SPECIAL_ITEM main;

    [SerializeField]
    private UILabel TitleLabel;

    [SerializeField]
    private UIButton CloseButton;

    [SerializeField]
    private UIButton turnButton;

    [SerializeField]
    private ViewLabels itemKindOriginal;

    [SerializeField]
    private UIScrollView itemKindScroll;

    private List<ViewLabels> itemKindObjList;


    [SerializeField]
    private ViewLabels itemIconOriginal;

    [SerializeField]
    private UIScrollView itemIconScroll;

    private List<ViewLabels> itemIconObjList;


    [SerializeField]
    private UILabel detailLabel;

    [SerializeField]
    private UIButton ParameterButton;


    /// <summary>
    /// Copy of the saved party list taken on each open; SetNowPartyList changes only this copy, and
    /// index must be within its size.
    /// </summary>
    private List<int> nowPartyList;

    private SpecialItemDataBase specialItemDataBase;

    /// <summary>
    /// The selected place keeps the enum's default value until a tab is pressed.
    /// </summary>
    private SpecialItemBase.SPECIAL_ITEM_PLACE _selectItemPlace;


    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);

        specialItemDataBase = GameManager.getInstance().specialItemDataBase;

        main = this;
        type = UIEnum.UI_TYPE.UI_SPECIAL_ITEM;

        turnButton.onClick.Clear();
        turnButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);

            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_YADO);
            this.Close();
        }));

        this.CloseButton.onClick.Clear();
        this.CloseButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);

            this.Close();

        }));

        this.ParameterButton.onClick.Clear();
        this.ParameterButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);

            // Opens the current-totals dialog; the returned dialog is not kept.
            MakeSpecialItemParameterWindow.MakeSpecialItemParamaeter();
        }));

        // Creation must come before the updates, because they index itemKindObjList and
        // itemIconObjList.
        CreateSpecialItemIcons();

        UpdateSpecialItemIcons();
        UpdateSpecialItemPlaceIcons();

        detailLabel.text = string.Empty;
    }

    public override void OpenMove()
    {
        base.OpenMove();

        UpdateSpecialItemIcons();
        UpdateSpecialItemPlaceIcons();

        nowPartyList = new List<int>();

        foreach (var party in SaveLoad.MySystemData.party_List)
        {
            nowPartyList.Add(party);
        }
    }

    public override void Close()
    {
        UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_YADO);
        base.Close();
    }

    public List<int> GetNowPartyList()
    {
        return this.nowPartyList;
    }

    public void SetNowPartyList(int index, int id)
    {
        this.nowPartyList[index] = id;
    }

    private const int MAX_VIEW_ITEM = 15;

    // セグメント，組，アイテム表示用のリスト
    private void CreateSpecialItemIcons()
    {
        itemKindObjList = new List<ViewLabels>();
        // Builds 18 tabs, 180 units apart horizontally. Each index is used for ItemPlaceNameText,
        // ItemPlaceNamePict and the SPECIAL_ITEM_PLACE cast, so those arrays need at least 18
        // entries.
        for (int i = 0; i < 18; ++i)
        {
            ViewLabels itemKindObj = Instantiate(itemKindOriginal);
            itemKindObj.transform.parent = itemKindScroll.transform;
            itemKindObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            itemKindObj.transform.localPosition = new Vector3(180 * i, 15.0f, 0.0f);

            itemKindObj.labels[0].text = SpecialItemBase.ItemPlaceNameText[i];
            itemKindObj.sprites[0].spriteName = SpecialItemBase.ItemPlaceNamePict[i];

            UIButton btn = itemKindObj.buttons[0];
            // The tab index is kept in the button name and parsed back in the click handler.
            btn.name = i.ToString();

            btn.onClick.Clear();
            btn.onClick.Add(new EventDelegate(() =>
            {
                SoundManager.main.Play(SoundManager.SOUND_TYPE.select);

                int num = int.Parse(btn.name);

                _selectItemPlace = (SpecialItemBase.SPECIAL_ITEM_PLACE)num;

                UpdateSpecialItemIcons();
            }));

            itemKindObjList.Add(itemKindObj);
        }

        // The template is destroyed after cloning, so this method can build the tabs only once.
        Destroy(itemKindOriginal.gameObject);
        itemKindScroll.ResetPosition();

        itemIconObjList = new List<ViewLabels>();
        for (int i = 0; i < MAX_VIEW_ITEM; ++i)
        {
            ViewLabels itemIconObj = Instantiate(itemIconOriginal);
            itemIconObj.transform.parent = itemIconScroll.transform;
            itemIconObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            // Three-column grid: x is -180, 0 or 180 and y is 250 - 180 * row. Slot 7 is column 1,
            // row 2, so it sits at (0, -110).
            itemIconObj.transform.localPosition = new Vector3((-180 + 180 * (i % 3)), (250 - 180 * (i / 3)), 0.0f);

            itemIconObjList.Add(itemIconObj);
        }

        Destroy(itemIconOriginal.gameObject);
    }

    //最新の事情に合わせて、持っているアイテム一覧を最新にする
    private void UpdateSpecialItemPlaceIcons()
    {
        // Percentages are truncated by the int cast, e.g. 42.9 shows as 42.
        this.TitleLabel.text = "どうぐ一覧" + (int)specialItemDataBase.GetAllItemPercent() + "%";

        for (int i = 0; i < 18; ++i)
        {
            this.itemKindObjList[i].labels[0].text =
                SpecialItemBase.ItemPlaceNameText[i] + "\n" + 
                (int)specialItemDataBase.GetItemPlacePercent((SpecialItemBase.SPECIAL_ITEM_PLACE)i) + "%";
        }
    }

    // セグメント押した後の処理
    private void UpdateSpecialItemIcons()
    {
        // スクロールを初期位置に戻す
        itemIconScroll.ResetPosition();

        // Only the first 15 items of the selected place get a slot; unused slots are hidden.
        var itemDatas = specialItemDataBase.GetItemDataToPlace(_selectItemPlace);
        for (int i = 0; i < this.itemIconObjList.Count; ++i)
        {
            if (itemDatas.Count <= i)
            {
                this.itemIconObjList[i].gameObject.SetActive(false);
                continue;
            }
            else
            {
                this.itemIconObjList[i].gameObject.SetActive(true);
            }

            Save_SpecialItemStatus saveData =  SaveLoad.MySystemData.GetSpecialItemToId(itemDatas[i].id);

            // 持っているか
            bool have = false;

            // An item counts as owned only at saved level 1 or more. Its percentage is still shown
            // whenever save data exists.
            if (saveData != null && saveData.itemLevel >= 1)
            {
                have = true;
            }

            int nowParsent = 0;
            if (saveData != null)
            {
                nowParsent = saveData.itemPar;
            }

            int itemLv = 0;
            if (have)
            {
                // The shown level is the saved level minus one, so level 1 shows the bare name and
                // level 3 shows "+2".
                itemLv = saveData.itemLevel - 1;
            }

            // 名前
            if (have)
            {
                if (1 <= itemLv)
                {
                    itemIconObjList[i].labels[0].text = itemDatas[i].name + "+" + itemLv;
                }
                else
                {
                    itemIconObjList[i].labels[0].text = itemDatas[i].name;
                }
            }
            else
            {
                itemIconObjList[i].labels[0].text = "????";
            }

            // 画像
            itemIconObjList[i].sprites[0].spriteName = itemDatas[i].itemIcon;
            if (have)
            {
                itemIconObjList[i].sprites[0].color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                itemIconObjList[i].sprites[0].color = new Color(0.1f, 0.1f, 0.1f);
            }


            // パーセントラベル
            itemIconObjList[i].labels[1].text = nowParsent + "%";
            // The bar's x scale follows the percentage, e.g. 40 gives 0.4.
            itemIconObjList[i].sprites[1].transform.localScale = new Vector3(1.0f * nowParsent / 100, 1.0f, 1.0f);

            UIButton btn = itemIconObjList[i].buttons[0];
            btn.name = i.ToString();




            btn.onClick.Clear();
            // Each refresh replaces the handler, so a click reads the itemDatas list from the
            // latest tab selection.
            btn.onClick.Add(new EventDelegate(() =>
            {
                SoundManager.main.Play(SoundManager.SOUND_TYPE.select);

                int num = int.Parse(btn.name);

                Save_SpecialItemStatus isHaveData = SaveLoad.MySystemData.GetSpecialItemToId(itemDatas[num].id);
                // Unowned or level-0 items show a generic hint instead of details.
                if(isHaveData == null || isHaveData.itemLevel == 0)
                {
                    detailLabel.text = "まだ手に入れてない未知の" + TreasureBoxDataBase.ITEM_SPECIAL_NAME + "\n" + TreasureBoxDataBase.ITEM_SPECIAL_NAME + "は持っているだけで効果があるので\n冒険をして集めよう!";
                    return;
                }
                
                // Every "×" in the details text is replaced by the item's current power value.
                detailLabel.text = itemDatas[num].details.Replace("×", specialItemDataBase.GetSpecialItemPower(itemDatas[num].id).ToString());
            }));
        }
    }

}
