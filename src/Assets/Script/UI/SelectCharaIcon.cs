/*
 * Builds and maintains one selectable icon per party slot in a horizontal scroll strip.
 * CharaIconInit clones the template, wires each click and places the cursor on slot 0, matching
 * CustomChara's default slot. A click moves the cursor, tells CustomChara which slot was chosen,
 * then repaints the skill list and status panel. UpdateCharaIcon fills names, portraits and the
 * level-up marker from the current party.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectCharaIcon
{
    private CustomChara customChara;
    private CustomSkill customSkill;
    private SettingCharaStatus settingCharaStatus;




    private List<ViewLabels> charaIconList;





    //口口口口口口口口
    //クラス初期化処理
    //口口口口口口口口
    //各クラスインスタンスを記憶
    public SelectCharaIcon(CustomChara charaSelect,
                           CustomSkill cusSkill,
                           SettingCharaStatus charaStatus,
                           UIScrollView scroll,
                           ViewLabels iconOriginal)
    {
        customChara = charaSelect;
        customSkill = cusSkill;
        settingCharaStatus = charaStatus;
        charaIconScroll = scroll;
        CharaIconOriginal = iconOriginal;
    }




    private UIScrollView charaIconScroll;
    private ViewLabels CharaIconOriginal;




    //口口口口口口口口
    //キャラアイコン初期化
    //口口口口口口口口
    //キャラアイコン
    public void CharaIconInit()
    {
        charaIconList = new List<ViewLabels>();

        //３回繰り返し
        for (int i = 0; i < SaveLoad.MAX_PARTY_NUM; i++)
        {
            //複製物を作りつつ情報を記憶
            ViewLabels icon = GameObject.Instantiate(CharaIconOriginal);
            //名前記憶
            icon.buttons[0].name = "" + i;
            //押されたとき
            UIButton button = icon.buttons[0];
            // The list is cleared before adding, so only this handler responds to the clone's
            // button.
            button.onClick.Clear();
            button.onClick.Add(new EventDelegate(() =>
            {
                //全部オフにして
                OffAllCharaIcon();
                //今押したやつだけオン
                int index = int.Parse(button.name);
                // The slot index comes from the button name set above. Slot 2's button lights
                // charaIconList[2].
                charaIconList[index].sprites[0].gameObject.SetActive(true);

                //キャラ選択シーン強化で使いたいため
                //選んだキャラの情報を親クラスに渡します
                customChara.SetNowSelectChara(index);
                //スキル画面更新
                customSkill.SpriteSkillUpdate();
                //キャラ情報更新
                settingCharaStatus.CharaStatusUpdate();
                //効果音出します
                SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false);
            }));
            icon.transform.parent = charaIconScroll.transform;
            // Icons are spaced 200 units apart, so slot 2 sits at x 400.
            icon.transform.localPosition = new Vector3(i * 200, 50, 1);
            icon.transform.localScale = new Vector3(1, 1, 1);

            //初期状態オフ
            icon.sprites[0].gameObject.SetActive(false);
            //リストに追加。
            charaIconList.Add(icon);
        }

        charaIconScroll.ResetPosition();

        //コピー元は必要ないので見えなくします
        CharaIconOriginal.gameObject.SetActive(false);

        // Every cursor is hidden before slot 0's is shown, so exactly one is visible after init.
        OffAllCharaIcon();
        //まずカーソル１を表示させる
        charaIconList[0].sprites[0].gameObject.SetActive(true);
    }


    //口口口口口口口口
    //アイコン更新処理
    //口口口口口口口口
    //情報を元に更新
    public void UpdateCharaIcon(bool isOpenStart)
    {
        //3(キャラ数)回繰り返し
        for (int i = 0; i < charaIconList.Count; i++)
        {
            //保存情報からキャラ取得
            int index = SaveLoad.Get_Party_List(i);

            //もしもキャラ番号がおかしかったら
            if (index == SaveLoad.PARTY_EMPTY)
            {
                // Filling stops at the first empty party slot, and icons after it keep whatever
                // they showed before.
                break;
            }

            // The name and portrait are reloaded only when the screen opens. Level-up refreshes
            // pass false and update only the marker.
            if (isOpenStart)
            {
                //入力
                SkillFixingBase data = SkillStatusFixingManager.getInstance().getSkillData((SkillStatusFixingManager.CHARA_KIND)index);

                //名前表示
                string charaName = data.player_name;
                charaIconList[i].labels[0].text = charaName;
                charaIconList[i].sprites[1].spriteName = data.charaIcon;
            }
            //スキルLvアップ可能ならアイコン表示
            charaIconList[i].objs[0].SetActive(SaveLoad.IsOkSkillLevelUp(index));
        }
    }



    //キャラアイコンを全部見えなくします
    private void OffAllCharaIcon()
    {
        //3(キャラ数)回繰り返し
        for (int i = 0; i < charaIconList.Count; i++)
        {
            charaIconList[i].sprites[0].gameObject.SetActive(false);
        }
    }
}
