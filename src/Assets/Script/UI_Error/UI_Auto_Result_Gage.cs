/*
 * Countdown gauge that shrinks horizontally from full to empty and calls OnGageTimeEnd when time
 * runs out. A touch closes it early without the callback. SettingAutoGage must be called with a
 * positive time after opening, because Move divides by the maximum and fires at once when the
 * timer is not above zero.
 */
using UnityEngine;
using System;

public class UI_Auto_Result_Gage : UIBase
{
    public static UI_Auto_Result_Gage main;

    [SerializeField]
    private GameObject GageObject;

    private float _max_Timer;
    private float _now_Timer;



    /// <summary>
    /// Invoked without a null check, so it must be assigned before the timer runs out.
    /// </summary>
    public Action OnGageTimeEnd;
    //すたーとも
    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);
         type = UIEnum.UI_TYPE.UI_AUTO_RESULT_GAGE;
    }

    public override void Move()
    {
        base.Move();
        _now_Timer -= Time.deltaTime;

        // Fraction of time left: a 5-second timer after 2 seconds gives 0.6, which becomes the x
        // scale.
        var gage = _now_Timer/_max_Timer;

        if(Library.IsTouch())
        {
            this.Close();
        }

        if(_now_Timer<=0)
        {
            OnGageTimeEnd();
            this.Close();
        }
        GageObject.transform.localScale = new Vector3(gage, 1.0f, 1.0f);

    }

    public void SettingAutoGage(float timer)
    {
        _max_Timer = timer;
        _now_Timer = timer;
        GageObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }
}
