/*
 * Gacha selection menu that links to the private-home and castle gacha screens. Each of the two
 * gacha buttons opens its screen through UIManager and then closes this menu. The close button
 * only plays a sound and closes. On each opening, badges show how many free pulls and how many
 * crystal pulls are currently affordable.
 */
using UnityEngine;

public class UI_TOP_GACHA_SEL : UIBase
{
    public static UI_TOP_GACHA_SEL main;
    [SerializeField]
    private UIButton CloseButton;//ホームへの

    [SerializeField]
    private UIButton PrivateHomeButton;//民家ガチャ

    [SerializeField]
    private UIButton CastleButton;//城ガチャ

    [SerializeField]
    private ViewLabels normalGachaNum;

    [SerializeField]
    private ViewLabels crsitalGachaNum;

    //すたーとも
    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);

        main = this;

        type = UIEnum.UI_TYPE.UI_TOP_GACHA_SEL;

        CloseButton.onClick.Clear();
        CloseButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1.0f, 0.8f);
            this.Close();
        }));

        PrivateHomeButton.onClick.Clear();
        PrivateHomeButton.onClick.Add(new EventDelegate(() =>
        {
            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_PRIVATE_HOME);
            this.Close();
        }));

        CastleButton.onClick.Clear();
        CastleButton.onClick.Add(new EventDelegate(() =>
        {
            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_CASTLE_GACHA);
            this.Close();
        }));
    }

    public override void OpenMove()
    {
        base.OpenMove();
        // The free-pull badge is hidden unless a free pull is available.
        if (SaveLoad.GachaData.IsFreeGachaOk())
        {
            normalGachaNum.gameObject.SetActive(true);
            // Concatenating with string.Empty turns the count into text.
            normalGachaNum.labels[0].text = string.Empty + SaveLoad.GachaData.GetFreeGachaNum();
        }
        else
        {
            normalGachaNum.gameObject.SetActive(false);
        }

        // One crystal pull costs 30 crystals, and the badge shows the whole number of pulls by
        // integer division. For example, 95 crystals gives 95 / 30 = 3; below 30 the badge is
        // hidden.
        if (SaveLoad.MaterialData.GetCristal() >= 30)
        {
            crsitalGachaNum.gameObject.SetActive(true);
            crsitalGachaNum.labels[0].text = string.Empty + SaveLoad.MaterialData.GetCristal() / 30;
        }
        else
        {
            crsitalGachaNum.gameObject.SetActive(false);
        }
    }

}
