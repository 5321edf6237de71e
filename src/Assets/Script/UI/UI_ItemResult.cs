/*
 * Shows the item results handed over by the UI manager as a row of icons, with name and detail
 * text for the selected one. OnStart must run first: it hides the template icon and clones it
 * GetMaxItem times into the window. OpenMove then plays a scale-in tween and a sound, fills one
 * clone per result and hides the rest, and wires each clone's button to change nowIndex.
 * UpdateDetail moves the highlight and copies that result's texts. The gacha subclass raises the
 * slot count to 10 and rearranges the clones into a grid.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_ItemResult : UIBase
{
    /// <summary>
    /// Set to whichever instance ran OnStart last, including the gacha subclass, since it calls
    /// base.OnStart.
    /// </summary>
    public static UI_ItemResult main = null;

    [SerializeField]
    private GameObject mainObj;
    [SerializeField]
    private ViewLabels OriginalItemIcon;
    [SerializeField]
    private GameObject ItemResultWindow;
    [SerializeField]
    private UILabel nameLabel;
    [SerializeField]
    private UILabel detailLabel;
    [SerializeField]
    private UIButton closeButton;
    [SerializeField]
    private GameObject DetailScroll;
    [SerializeField]
    private UILabel DetailMsg;

    /// <summary>
    /// One clone per slot, so its count equals GetMaxItem(); OpenMove and UpdateDetail index it up
    /// to that count.
    /// </summary>
    protected List<ViewLabels> ItemIcons;

    /// <summary>
    /// Fetched again on each open and may hold fewer entries than there are slots.
    /// </summary>
    private List<StockItemResult.ItemResultBase> itemList;

    /// <summary>
    /// Index of the result whose texts are shown; reset to 0 on each open.
    /// </summary>
    private int nowIndex = 0;

    //===============================================================
    /// <summary>
    /// 開始時に一回だけ初期化したい時に使う
    /// </summary>
    /// <param name="manager"></param>
    //===============================================================
    public override void OnStart(UIManager manager)
    {
        main = this;

        base.OnStart(manager);
        type = UIEnum.UI_TYPE.UI_ITEM_RESULT;

        closeButton.onClick.Clear();
        closeButton.onClick.Add(new EventDelegate(() =>
        {
            Close();
        }));

        ItemIcons = new List<ViewLabels>();

        // The template is hidden so only clones are visible; clones copy this inactive state until
        // OpenMove turns on the slots that have data.
        OriginalItemIcon.gameObject.SetActive(false);

        // GetMaxItem is virtual, so the subclass count applies here even though this loop runs in
        // the base OnStart.
        for (int i = 0; i < GetMaxItem(); i++)
        {
            var buff = Instantiate<ViewLabels>(OriginalItemIcon);
            buff.transform.parent = ItemResultWindow.transform;
            buff.transform.localScale = new Vector3(1f, 1f, 1f);
            // Slots are 210 units apart starting at -210, so with 3 slots x is -210, 0 and 210,
            // centred on the window.
            buff.transform.localPosition = new Vector3(-210 + (210 * i), 0f, 0f);

            ItemIcons.Add(buff);
        }
    }
    public override void OpenMove()
    {
        nowIndex = 0;
        // Scale starts at zero and the tween grows it to 1 in 0.5 seconds with an overshooting
        // ease.
        mainObj.transform.localScale = new Vector3(0, 0, 0);
        iTween.ScaleTo(mainObj, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easeType", iTween.EaseType.easeOutBack));
        SoundManager.main.Play(SoundManager.SOUND_TYPE.congratulations);

        itemList = uiManager.GetItemResultData();

        if(MakeSpecialItemParameterWindow.IsDifferenceSpecialItem() == true)
        {
            DetailScroll.gameObject.SetActive(true);
            DetailMsg.text = MakeSpecialItemParameterWindow.MakeDifferenceItemPowerUpMsg();
        }
        else DetailScroll.gameObject.SetActive(false);

        for (int i = 0; i < GetMaxItem(); i++)
        {
            ViewLabels buff = ItemIcons[i];

            // Slots past the end of itemList are hidden in the else branch.
            if (itemList.Count > i)
            {
                StockItemResult.ItemResultBase itemResultBuff = itemList[i];

                SpecialItemBase specialItemBuff = GameManager.getInstance().specialItemDataBase.GetItemData(itemResultBuff.itemId);

                buff.gameObject.SetActive(true);
                buff.sprites[0].spriteName = itemResultBuff.charaIconName;

                switch (itemResultBuff.kind)
				{
					case TreasureBoxDataBase.ITEM_KIND.ITEM_CRISTAL:
					case TreasureBoxDataBase.ITEM_KIND.ITEM_GOLD:
						// Crystal and gold show their amount, and the second label (the new-drop
						// marker) is hidden.
						buff.labels[0].text = itemResultBuff.itemVal.ToString();
						buff.labels[1].gameObject.SetActive(false);
						break;
					case TreasureBoxDataBase.ITEM_KIND.ITEM_KEY:
					case TreasureBoxDataBase.ITEM_KIND.ITEM_SKILL:
					case TreasureBoxDataBase.ITEM_KIND.ITEM_SPECIAL:

						// num drives both colour and star count: the itemId for keys and skills,
						// the special item's Rank for special items.
						int num = 0;

						if (itemResultBuff.kind != TreasureBoxDataBase.ITEM_KIND.ITEM_SPECIAL)
						{
							num = itemResultBuff.itemId;
						}
						else
						{
							num = specialItemBuff.Rank;
						}

						string colorBuff = SpecialItemBase.MakeRankColor(num);

						// Stars shown are num + 1, so num 2 becomes the rank colour prefix
						// followed by "★3".
						colorBuff += "★" + (num + 1).ToString();

						buff.labels[0].text = colorBuff;
						if (itemResultBuff.isNewDrop == true)
						{
							buff.labels[1].gameObject.SetActive(true);
							// A new drop with num 4 or more (★5 and up) also vibrates the device.
							if(num >= 4)
							{
								Handheld.Vibrate();
							}
						}
						else
							buff.labels[1].gameObject.SetActive(false);
						break;
                }

                UIButton itemButton = buff.buttons[0];
                // The slot index is stored in the button name and parsed back on click, so each
                // handler selects its own slot.
                itemButton.name = i.ToString();
                itemButton.onClick.Clear();
                itemButton.onClick.Add(new EventDelegate(() =>
                {
                    nowIndex = int.Parse(itemButton.name);
                    SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
                    UpdateDetail();
                }));
            }
            else
            {
                buff.gameObject.SetActive(false);
            }
        }

        // Shows the first result, since nowIndex was reset to 0 above.
        UpdateDetail();

        base.OpenMove();
    }

    private void UpdateDetail()
    {
        for (int i = 0; i < GetMaxItem(); i++)
        {
            bool activeBuff = false;

            if (nowIndex == i)
            {
                activeBuff = true;
            }

            // objs[0] serves as the selection highlight; only the slot at nowIndex keeps it on.
            ItemIcons[i].objs[0].gameObject.SetActive(activeBuff);
        }

        // Reads itemList at nowIndex, so there must be a result at that index.
        nameLabel.text = itemList[nowIndex].nameMsg;
        detailLabel.text = itemList[nowIndex].detailMsg;
    }

    //===============================================================
    /// <summary>
    /// MoveCloseオーバーライド
    /// </summary>
    //===============================================================
    public override void Close()
    {
        base.Close();
    }
    /// <summary>
    /// Slot count; subclasses override it to change how many icons OnStart creates.
    /// </summary>
    protected virtual int GetMaxItem()
    {
        return 3;
    }
}
/// <summary>
/// Gacha version of the result screen with 10 slots laid out in two rows.
/// </summary>
public class UI_ItemResultGacha : UI_ItemResult
{
    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);
        // Set after base.OnStart so it replaces the type the base assigned.
        type = UIEnum.UI_TYPE.UI_ITEM_RESULT_GACHA;

        for (int i = 0; i < ItemIcons.Count; i++)
        {
            ItemIcons[i].transform.localScale = new Vector3(0.9f, 0.9f, 1f);
            // Five columns 130 apart from x -260 and rows 150 apart from y 75; for example i = 7
            // is column 2, row 1, giving (0, -75).
            ItemIcons[i].transform.localPosition = new Vector3(-260 + (130 * (i % 5)), 75 - ((i / 5) * 150), 0f);
        }
    }

    protected override int GetMaxItem()
    {
        return 10;
    }
}
