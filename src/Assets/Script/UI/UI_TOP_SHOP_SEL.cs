/*
 * Orb shop screen that buys crystal packs through StoreManager and credits them once the purchase
 * succeeds. OnStart sets up a commentary window whose touch and timer events show a random title
 * and message pair, wires the close button and one purchase handler per crystal button, and then
 * creates the store and registers its callbacks. A tap records the pack index in _selectIndex,
 * shows a wait dialog and calls BuyCristal. The success callback computes the amount from arrays
 * indexed by _selectIndex, doubling it on a pack's first purchase, then saves; both callbacks
 * close the wait dialog and refresh the first-bonus markers.
 */
using System.Collections.Generic;
using UnityEngine;


public class UI_TOP_SHOP_SEL : UIBase
{
    public static UI_TOP_SHOP_SEL main = null;

    [SerializeField]
    private UIButton CloseButton;
    [SerializeField]
    private List<GameObject> firstBonusObjectList;

    private CommentaryWindow commentaryWindow;

    [SerializeField]
    private List<UIButton> CristalButtonList;
    /// <summary>
    /// Base and extra orb counts per pack, indexed by _selectIndex; index 2 gives 1000 + 333 =
    /// 1333.
    /// </summary>
    public int[] obuBasicGetList = new int[] { 100, 300, 1000, 3300 };
	public int[] obuAddGetList = new int[] { 0, 60, 333, 1650 };

    StoreManager _storeManager;
    enum SELECT_PART_JOB// このUIを大多数のクラス管理に使うので実行している内容を表します
    {
        MOVIE,//ムービー
    }

    SELECT_PART_JOB selectPartJob;
    /// <summary>
    /// Button-less dialog shown while a purchase is pending; null when none is open.
    /// </summary>
    DialogBase _waitDialog;

    /// <summary>
    /// Pack index of the purchase in progress, read later by OnSuccess.
    /// </summary>
    int _selectIndex = 0;

    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);

        commentaryWindow = manager.CreateCommentaryWindow(gameObject);
        commentaryWindow.SettingCommentary("オーブショップ", "どうもどうも！げへへへ！いらっしゃいませ！オーブ入り用ですかね？ここでは現金をオーブに両替できますぜ");
        commentaryWindow.SettingCharaAnime("Home_Shop");

        var phaseTextList = new string[8]
        {
            "賢王様は本当に頭の良いお方！おかげで儲けさせていただいとります",
            "（魔物を強くする秘薬をばらまいたおかげでバカ儲けじゃわい。まったくバカゆうしゃ様様じゃ、わっはっはっは）",
            "魔王騒ぎのおかげでバカ儲けじゃ、うへへへ。おお！お客様、いらしたのですか、ただの独り言ですよ！ひひひ",
            "オーブがあれば全クエストのLvリセットができますぞ！勝てなくなったらおためしあれぇ",
            "オーブは様々な奇跡を可能とする幻の石！買わない手はないですぞぉ、ひっひっひっひ",
            "動画を見ていただくことでオーブを進呈しますぞ！持ちつ持たれつですなぁ",
            "クリアしたことないLvのクエストをクリアするとオーブがもらえますぞ。わたしは現金で解決するのが近道だと思いますがねぇ",
            "ここだけの話、お城の兵士にオーブを渡すことで宝箱を開けさせてくれるらしいですぞ。兵士も人間ということですなぁ！",
        };
		// Titles line up by index with phaseTextList; both arrays hold 8 entries.
		var phaseTextTitle = new string[8]
		{
			"国王へのリスペクト",
			"悪徳商人",
			"悪徳商人2",
			"オーブでクエストLvリセット",
			"オーブ宣伝",
			"動画視聴でオーブ",
			"初クエストのクリアでオーブ",
			"城ガチャの勧め"
		};

        commentaryWindow.OnTouchEvent += () =>
        {
            // The integer Random.Range excludes its upper bound, so the index is 0 to 7.
            int phaseBuff = Random.Range(0, phaseTextList.Length);
            commentaryWindow.SettingCommentary(phaseTextTitle[phaseBuff], phaseTextList[phaseBuff]);
        };

        commentaryWindow.OnTimeEvent += () =>
        {
            int phaseBuff = Random.Range(0, phaseTextList.Length);
            commentaryWindow.SettingCommentary(phaseTextTitle[phaseBuff], phaseTextList[phaseBuff]);
        };

        main = this;
        type = UIEnum.UI_TYPE.UI_TOP_SHOP_SEL;
        CloseButton.onClick.Clear();
        CloseButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            Close();
        }));

        for(int i = 0; i < CristalButtonList.Count; i++)
        {
            UIButton buff = CristalButtonList[i];
            // The pack index is stored in the button name and parsed back on click.
            buff.name = i.ToString();
            buff.onClick.Clear();
            buff.onClick.Add(new EventDelegate(() =>
            {
                _selectIndex = int.Parse(buff.name);
                // Only one wait dialog is created even if buttons are tapped again while a
                // purchase is pending.
                if(_waitDialog == null)
                {
                    _waitDialog = DialogManager.GetInstance().createDialog(this.gameObject, "購入中", "しばらくお待ちください", DialogBase.DIALOG_TYPE.NO_BUTTON);
                }
                // The product id comes from StoreManager.Cristal_ID_NUM at the same index as the
                // pack.
                _storeManager.BuyCristal(StoreManager.Cristal_ID_NUM[int.Parse(buff.name)]);
            }));
        }

        // Created after the buttons are wired; the click handlers read _storeManager only when
        // tapped.
        _storeManager = new StoreManager();
        _storeManager.InitializePurchasing();


        _storeManager.OnSuccess = (string id) =>
        {
            int getCristalIntBuff = obuBasicGetList[_selectIndex];
            int addGetCristalBuff = obuAddGetList[_selectIndex];
            int sumBuff = getCristalIntBuff + addGetCristalBuff;
            bool isFirstBonus = false;
            if(SaveLoad.MySystemData.IsObuFirstBonuse(_selectIndex) == true)
            {
                // A pack's first purchase doubles the whole sum: index 1 first gives (300 + 60) ×
                // 2 = 720, then the flag is set and later purchases give 360.
                sumBuff *= 2;
                SaveLoad.MySystemData.SetObuFirstBonus(_selectIndex);

                isFirstBonus = true;
            }
            SaveLoad.MaterialData.AddCristal(sumBuff);
            // The same amount is also added to a separate total of purchased orbs.
            SaveLoad.MySystemData.AddKakinCristal(sumBuff);
            ItemManager.getInstance().createItem(Vector3.zero, sumBuff, ItemMove.ITEM_TYPE.CRISTAL, false);
            SaveLoad.SaveAll();

            // The message lists the base and extra counts, not the doubled total.
            string lastMessageBuff = "オーブを" + getCristalIntBuff + "個購入！（おまけ" + addGetCristalBuff + "個含む)";

            if (isFirstBonus)
            {
                lastMessageBuff += "(初回2倍)";
            }
            lastMessageBuff += "\nへへへ、まいどどうも！";
            DialogManager.GetInstance().createDialog(null, "オーブ購入成功", lastMessageBuff, DialogBase.DIALOG_TYPE.OK);

            // Runs in both callbacks so the wait dialog never outlives the purchase result.
            WaitDialogClose();
            UpdateFirstBonusObject();
        };

        _storeManager.OnFailure = () =>
        {
            DialogManager.GetInstance().createDialog(null, "オーブ購入失敗", "買えなかったみたいですなぁ！通信状況を確認してくだされ！", DialogBase.DIALOG_TYPE.OK);
            WaitDialogClose();
            UpdateFirstBonusObject();
        };
    }


    private void WaitDialogClose()
    {
        if (_waitDialog != null)
        {
            _waitDialog.close();
            _waitDialog = null;
        }
    }

    public override void OpenMove()
    {
        base.OpenMove();

        UpdateFirstBonusObject();
    }

    /// <summary>
    /// Enables the button at full colour, or disables it and tints its sprite half grey.
    /// </summary>
    private void ButtonEnabledChange(UIButton button, bool flag)
    {
        if (flag == true)
        {
            button.enabled = true;
            button.GetComponent<UISprite>().color = new Color(1, 1, 1);
        }
        else
        {
            button.enabled = false;
            button.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
        }
    }

    private void UpdateFirstBonusObject()
    {
        for(int i = 0; i < firstBonusObjectList.Count; i++)
        {
            // Marker i stays visible while pack i still has its first-purchase bonus, so the list
            // order must match the pack indexes.
            firstBonusObjectList[i].gameObject.SetActive(SaveLoad.MySystemData.IsObuFirstBonuse(i));
        }
    }
}
