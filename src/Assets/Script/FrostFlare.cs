/*
 * Fires a frost orb along the enemy angle taken in scene 0. After a 2.3-second wind-up it creates
 * one long-lived hit and moves with step 10 for up to five seconds. If that hit is erased during
 * the flight, HitEraseEvent switches to scene 3. There the orb slows and creates a hit every 0.2
 * seconds. From the tenth of these hits each one also spawns a FrostBirst near the orb, and the
 * fifteenth adds a blue flash and ends the effect.
 */
using UnityEngine;

public class FrostFlare : EffectMain
{
    [SerializeField]
    private ParticleSystem FrostShotOriginal;

    private int scene;

    private float angle;

    private float timer;

    private float hitTimer;

    private int hitNum;

    public FrostFlare()
    {
    }

    public override void OnAwake()
    {
        base.OnAwake();
    }

    public override void OnStart(EffectMain main)
    {
        base.OnStart(main);
        scene = 0;
        hitNum = 0;
        eraseFrostShotObj();
        damageColor = GameConst.FROST_DAMAGE_COLOR;
    }

    public override void OnMove()
    {
        switch (scene)
        {
            case 0:
                scene++;
                // The enemy angle is sampled once here and kept for the whole flight.
                angle = CalculationEnemyAngle();
                FrostShotOriginal.Clear();
                FrostShotOriginal.gameObject.SetActive(true);
                FrostShotOriginal.Play(true);
                FrostShotOriginal.transform.parent = base.transform;
                FrostShotOriginal.transform.localPosition = new Vector3(0f, 0f, -200f);
                timer = 2.3f;
                break;
            case 1:
                timer -= Time.deltaTime;
                // In the last 0.4 seconds of the 2.3-second wind-up, the orb drifts at 45 degrees
                // with step 5 before it launches.
                if (timer < 0.4f)
                {
                    base.transform.localPosition = Lib_MoveBase.MoveAngle(base.transform.localPosition, 45f, 5f);
                    if (timer < 0f)
                    {
                        SoundManager.main.Play(SoundManager.SOUND_TYPE.Wind, false, 1f, 0.8f);
                        // timer is set before hitCreate, so the launch hit gets 5 as its fourth
                        // argument, the same as the flight length.
                        timer = 5f;
                        scene++;
                        hitCreate(new Vector3(155f, 155f, 50f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), timer, false, EnemyStatus.DEAD_TYPE.COLD, 1, 0.1f);
                    }
                }
                break;
            case 2:
                base.transform.localPosition = Lib_MoveBase.MoveAngle(base.transform.localPosition, angle, 10f);
                timer -= Time.deltaTime;
                if (timer <= 0f)
                {
                    // If the flight hit is never erased, the effect ends here and scene 3 is never
                    // reached.
                    end();
                }
                break;
            case 3:
                timer -= Time.deltaTime;
                hitTimer -= Time.deltaTime;
                // In scene 3 the orb keeps its angle but moves with step 2, a fifth of the flight
                // step.
                base.transform.localPosition = Lib_MoveBase.MoveAngle(base.transform.localPosition, angle, 2f);
                if (hitTimer <= 0f)
                {
                    hitCreate(new Vector3(155f, 155f, 50f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), 0.2f, false, EnemyStatus.DEAD_TYPE.COLD, 5, 0.01f);
                    hitTimer = 0.2f;
                    hitNum++;
                    // Hits 1 to 9 only play the impact sound. From hit 10 onward, each one also
                    // spawns a FrostBirst offset by up to 100 units on x and y.
                    if (hitNum >= 10)
                    {
                        FrostBirst birst = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.FrostBirst).GetComponent<FrostBirst>();
                        Vector3 birstPosition = base.transform.localPosition;
                        birstPosition.x += Random.Range(-100, 100);
                        birstPosition.y += Random.Range(-100, 100);
                        birst.birstSetting(birstPosition, this, 500f, 0.15f);
                        SoundManager.main.Play(SoundManager.SOUND_TYPE.bomBig, false, 1f, 0.8f);
                        // The fifteenth burst hit adds a blue flash and ends the effect.
                        if (hitNum >= 15)
                        {
                            Flash flash = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Flash) as Flash;
                            flash.SetEffectPattern(Flash.Color_Blue);
                            end();
                        }
                    }
                    else
                    {
                        SoundManager.main.Play(SoundManager.SOUND_TYPE.frostimpact, false, 1f, 0.8f);
                    }
                }
                break;
        }
        base.OnMove();
    }

    private void end()
    {
        eraseFrostShotObj();
        InitEffect();
    }

    public override void HitEraseEvent(GameObject obj)
    {
        // Only the flight hit changes the scene. Erase events in other scenes, including those
        // from burst hits, go straight to the base.
        if (scene == 2)
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.frostimpact, false, 1f, 0.8f);
            scene = 3;
        }
        base.HitEraseEvent(obj);
    }

    private void eraseFrostShotObj()
    {
        FrostShotOriginal.Clear();
        FrostShotOriginal.gameObject.SetActive(false);
    }
}
