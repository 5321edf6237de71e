/*
 * Builds and refreshes the home screen's row of five bottom buttons. Start clones OriginalButton
 * five times and uses each clone's name as its ID to choose the label, click route and sprite,
 * then hides the template. UpdateUnderUI first applies the tutorial locks, then sets each button's
 * alert badge and count text from save data. The ID constants double as indices into
 * _underButtons, because button i is stored at index i under the name i.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UI_HOME_UnderUI : MonoBehaviour
{
    [SerializeField]
    private ViewLabels OriginalButton;

    /// <summary>
    /// Indexed by the button ID constants; filled in Start, so UpdateUnderUI must not run before
    /// Start.
    /// </summary>
    private ViewLabels[] _underButtons;

    //作るボタン数
    private const int MAX_BUTTON = 5;

    //ボタンのID
    private const int BATTLE = 0;
    private const int CANP = 1;
    private const int GACHA = 2;
    private const int SHOP = 3;
    private const int RANK = 4;

    void Start()
    {
        _underButtons = new ViewLabels[MAX_BUTTON];
        for (int i = 0; i < MAX_BUTTON; ++i)
        {
            ViewLabels button = Instantiate(OriginalButton);
            button.transform.parent = this.transform;
            button.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            // x = -300 + 150 * i gives -300, -150, 0, 150 and 300, centring the row.
            button.transform.localPosition = new Vector3((-300 + 150 * i), 0, 0);
            // The name stores the ID, and later switches parse it back. The click lambda does the
            // same, so each closure acts on its own button's ID.
            button.name = i.ToString();


            //ボタン名をリストで作成
            string lbl = string.Empty;
            switch (int.Parse(button.name))
            {
                case BATTLE: lbl = "クエスト"; break;
                case CANP: lbl = "編成/強化"; break;
                case GACHA: lbl = "ガチャ"; break;
                case SHOP: lbl = "ショップ"; break;
                case RANK: lbl = "ランキング"; break;
            }
            button.labels[0].text = lbl;
            // labels[1] holds the badge count text and stays empty until UpdateUnderUI fills it.
            button.labels[1].text = string.Empty;

            button.buttons[0].onClick.Clear();
            button.buttons[0].onClick.Add(new EventDelegate(() =>
            {
                SoundManager.main.Play(SoundManager.SOUND_TYPE.select);

                // Clears the home UI before the player starts moving along the map route.
                UIManager.getInstance().UI_Clear(UIEnum.UI_TYPE.UI_HOME);

                //--------------------------------------------------------------------------------
                //マップへ。ウイイイン移動

                RouteManager.TownRouteNames nextTown = RouteManager.TownRouteNames.None;
                switch (int.Parse(button.name))
                {
                    case BATTLE: nextTown = RouteManager.TownRouteNames.PointQuest; break;
                    case CANP: nextTown = RouteManager.TownRouteNames.PointCamp; break;
                    case GACHA: nextTown = RouteManager.TownRouteNames.PointTutorial; break;
                    case SHOP: nextTown = RouteManager.TownRouteNames.PointShop; break;
                    case RANK: nextTown = RouteManager.TownRouteNames.PointRank; break;
                }
                // The route object is looked up by the enum member's name string, so route names
                // must match the TownRouteNames members.
                PlayerManagerMap.GetInstance()
                    .MoveTargetTownRoute(RouteManager.GetInstance()
                    .GetRouteObj(nextTown.ToString()));
            }));

            _underButtons[i] = button;


            //この中で、ボタンの外見決め
            string spr = string.Empty;
            // RANK has no case here, so its sprite name is left empty.
            switch (int.Parse(button.name))
            {
                case BATTLE: spr = "ene_slime_g1"; break;
                case CANP: spr = "sord"; break;
                case GACHA: spr = "pot1"; break;
                case SHOP: spr = "cristal"; break;
            }
            button.sprites[0].spriteName = spr;
        }

        // The template is only deactivated, not destroyed, after cloning.
        OriginalButton.gameObject.SetActive(false);
    }

    public void UpdateUnderUI()
    {
        UpdateTutorial();

        //アラートの更新処理
        for (int i = 0; i < MAX_BUTTON; ++i)
        {
            ViewLabels button = _underButtons[i];

            string appSt = string.Empty;
            bool okSt = false;

            // okSt switches the badge object objs[0], and appSt fills the count label; both are
            // reset on every pass so stale alerts clear.
            switch (int.Parse(button.name))
            {
                //戦闘アラート
                case BATTLE:
                    //条件足りていたらアラートON的な
                    //ボスステージが全クリしてたら

                    if (StageDataBaseManager.getInstance().GetBossStageIdList().Count >= 1)
                    {
                        okSt = true;
                    }
                    //特殊シャッフルリセットしてたら
                    else if (0 < SaveLoad.getRaidStageList().Count)
                    {
                        okSt = true;
                    }
                    //スペシャル特殊クエがOKだったら見せるが
                    else if (SaveLoad.IsOK_ResetSpecialShuffle())
                    {
                        okSt = true;
                    }
                    //もし期間限定ステージ開いていたら
                    else if (StageDataBaseManager.getInstance().GetBossStageIdList().Count >= 1)
                    {
                        okSt = true;
                    }

                    break;

                //キャンプアラート
                case CANP:
                    //スキル書ＯＫだったら
                    if (SaveLoad.MaterialData.IsHaveSkillBock())
                    {
                        okSt = true;
                    }
                    //しょぼい「経験値」で条件を満たしたら

                    if (SaveLoad.IsOkCharaLevelUp())
                    {
                        okSt = true;
                    }
                    break;

                //ガチャアラート
                case GACHA:
                    // Shows the free gacha count, e.g. 2 free pulls set the label to "2" and light
                    // the badge.
                    int gachaFreeNum = SaveLoad.GachaData.GetFreeGachaNum();
                    if (0 < gachaFreeNum)
                    {
                        appSt = gachaFreeNum.ToString();
                        okSt = true;
                    }

                    break;

                case SHOP:
                    break;

                //ランキングアラート
                case RANK:
                    int step = SaveLoad.GetTutorialHelp();
                    //ランキングアラート
                    //初めて行ったらランキング表示

                    if(8 <= step)
                    {
                        if(GameManager.getInstance().GetRankingSuccess())
                        {
                            ActiveSwitchButton(_underButtons[RANK].buttons[0], true);
                        }
                        else
                        {
                            ActiveSwitchButton(_underButtons[RANK].buttons[0], false);
                        }

                    }

                    //ランキング報酬が来たら

                    if (SaveLoad.MaterialData.IsRankingPresent())
                    {
                        okSt = true;
                    }
                    break;
            }

            button.labels[1].text = appSt;

            //0が外れるタブ
            button.objs[0].gameObject.SetActive(okSt);
        }
    }

    //チュートリアル文言による、ボタンの有効無効化
    private void UpdateTutorial()
    {
        // Locks only while story progress is 4; otherwise button states are left as they are. Each
        // tutorial step unlocks a growing set: step 0 gacha only, step 1 adds camp, steps 2 and 3
        // add battle, step 8 adds ranking, and any other step enables all.
        int storyStep = SaveLoad.GetStoryProgress();

        //基本的に、草原ストーリーが終わるまでは、チュートリアルに突入させない計画なので
        //最初だけ対応する
        if (4 == storyStep)
        {
            int step = SaveLoad.GetTutorialHelp();
            switch (step)
            {
                //ガチャを誘導する時点で全て外す
                case 0:
                    List<int> value = new List<int>();
                    value.Add(GACHA);
                    OffButtonTargetOutSide(value);
                    break;
                case 1:
                    value = new List<int>();
                    value.Add(GACHA);
                    value.Add(CANP);
                    OffButtonTargetOutSide(value);
                    break;
                case 2:
                case 3:
                    value = new List<int>();
                    value.Add(GACHA);
                    value.Add(CANP);
                    value.Add(BATTLE);
                    OffButtonTargetOutSide(value);
                    break;
                //8 は、ランキングボタンが解放されたら
                case 8:
                    value = new List<int>();
                    value.Add(GACHA);
                    value.Add(CANP);
                    value.Add(BATTLE);
                    value.Add(RANK);
                    OffButtonTargetOutSide(value);
                    break;
                default:

                    // Passing null is fine here because isAllOk short-circuits before Contains is
                    // called.
                    OffButtonTargetOutSide(null, true);
                    break;
            }
        }
    }

    //条件外のボタンを切って、送ったkind番号のボタンだけ活性化させる

    private void OffButtonTargetOutSide(List<int> kindList, bool isAllOk = false)
    {
        // Enables button i when isAllOk is set or i is in the list, relying on array index
        // matching button ID.
        for (int i = 0; i < _underButtons.Length; ++i)
        {
            ActiveSwitchButton(_underButtons[i].buttons[0], (isAllOk || kindList.Contains(i)));
        }
    }

	/// <summary>
	/// Disables the UIButton and dims its UISprite to 0.3 gray, or restores both to full white;
	/// expects a UISprite on the same object.
	/// </summary>
	private void ActiveSwitchButton(UIButton button, bool on)
	{
		UISprite sprite = button.GetComponent<UISprite>();
		if (on)
		{
			button.enabled = true;
			sprite.color = new Color(1f, 1f, 1f);
		}
		else
		{
			button.enabled = false;
			sprite.color = new Color(0.3f, 0.3f, 0.3f);
		}
	}
}
