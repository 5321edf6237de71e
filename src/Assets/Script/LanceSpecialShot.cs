/*
 * Extends Hadou with a short homing window and sounds. During its first 0.2 seconds in scene 1 it
 * re-aims at the enemy every frame and sets speed to 30. With effect pattern 1, its first hit
 * erase also creates a SpecialStop effect.
 */
using UnityEngine;

public class LanceSpecialShot : Hadou
{
    private float homingTimer;

    private bool stopFlag;

    public LanceSpecialShot()
    {
    }

    public override void OnStart(EffectMain main)
    {
        base.OnStart(main);
        homingTimer = 0f;
        SoundManager.main.Play(SoundManager.SOUND_TYPE.Wind, false, 1f, 0.8f);
        stopFlag = false;
    }

    public override void OnMove()
    {
        base.OnMove();
        if (scene == 1)
        {
            homingTimer += Time.deltaTime;
            if (homingTimer <= 0.2f)
            {
                speed = 30f;
                angle = CalculationEnemyAngle();
                base.transform.localEulerAngles = new Vector3(0f, 0f, angle);
            }
        }
    }

    protected override void GoLastScene()
    {
        SoundManager.main.Play(SoundManager.SOUND_TYPE.Wind, false, 1f, 0.8f);
        base.GoLastScene();
    }

    public override void HitEraseEvent(GameObject obj)
    {
        if (GetEffectPattern() == 1 && !stopFlag)
        {
            // stopFlag is reset in OnStart, so each run creates at most one SpecialStop.
            stopFlag = true;
            EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.SpecialStop);
        }
        base.HitEraseEvent(obj);
    }
}
