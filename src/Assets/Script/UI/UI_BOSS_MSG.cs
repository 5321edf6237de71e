/*
 * Plays the boss-warning banner. Opening plays the warning sound and slides msgObj linearly from
 * local x 1200 to -1200 over 2.5 seconds. end runs at the same 2.5 seconds to stop the tween, stop
 * all sounds and close the UI.
 */
using UnityEngine;

public class UI_BOSS_MSG : UIBase
{
    public static UI_BOSS_MSG main;

    [SerializeField]
    private GameObject msgObj;

    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);
        this.type = UIEnum.UI_TYPE.UI_BOSS_MSG;
        main = this;
    }

    public override void OpenMove()
    {
        base.OpenMove();

        SoundManager.main.Play(SoundManager.SOUND_TYPE.warning);

        // Stopping any running tween first keeps a repeated open from stacking on an earlier
        // movement.
        iTween.Stop(msgObj);
        this.msgObj.transform.localPosition = new Vector3(1200, 0.0f, 0f);
        iTween.MoveTo(this.msgObj, iTween.Hash(new object[]
        {
            "x",
            -1200,
            "time",
            2.5f,
            "easetype",
            iTween.EaseType.linear,
            "islocal",
            true
        }));

        base.Invoke("end", 2.5f);
    }

    private void end()
    {
        iTween.Stop(msgObj);
        SoundManager.main.allStop();
        this.Close();
    }
}
