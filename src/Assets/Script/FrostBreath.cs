/*
 * Runs a sweeping frost breath. A spinning magic circle scales up, a blue flash fades in, and the
 * breath particles swing their angle back and forth while hits are created along the current
 * angle. OnMove steps a nine-scene machine every frame, and scenes 2 to 7 create hits through
 * BreathHitCreate, which stops at MAX_HIT. The flash made in scene 0 is kept in fadeEffect and
 * ended in scene 7, and end clears the particles before InitEffect.
 */
using UnityEngine;

public class FrostBreath : EffectMain
{
    [SerializeField]
    private ParticleSystem FrostBreathObj;

    [SerializeField]
    private SpriteRenderer magicSacle;

    private int scene;

    private float angle;

    private float timer;

    private float hitTime;

    private Flash fadeEffect;

    private int _hitNum;

    private const int MAX_HIT = 50;

    public FrostBreath()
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
        _hitNum = 0;
        eraseFrostBreathObj();
        // Starts the circle at zero scale so the ScaleTo in scene 0 grows it from nothing.
        magicSacle.transform.localScale = new Vector3(0f, 0f, 0f);
        damageColor = GameConst.FROST_DAMAGE_COLOR;
    }

    public override void OnMove()
    {
        // Forces the effect's own z rotation to -90 degrees every frame.
        base.transform.transform.localEulerAngles = new Vector3(0f, 0f, -90f);
        RevolutionMagicSacle();
        switch (scene)
        {
            case 0:
                scene++;
                FrostBreathObj.gameObject.SetActive(true);
                FrostBreathObj.Play(true);
                // Reparents the particles to this effect so the local position and rotation set
                // below are relative to it.
                FrostBreathObj.transform.parent = base.transform;
                FrostBreathObj.transform.localPosition = new Vector3(0f, 0f, -200f);
                // angle is the breath's x rotation. -90 is the centre of the sweep, which swings
                // between -55 and -125.
                angle = -90f;
                timer = 0.35f;
                iTween.ScaleTo(magicSacle.gameObject, iTween.Hash(new object[]
                    {
                        "x",
                        45,
                        "y",
                        45,
                        "time",
                        1f
                    }));
                fadeEffect = (EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Flash) as Flash);
                fadeEffect.SetEffectPattern(Flash.Color_Blue);
                fadeEffect.FlashSetting(Flash.FLASH_TYPE.Fade);
                break;
            case 1:
                timer -= Time.deltaTime;
                if (timer <= 0f)
                {
                    timer = 5f;
                    scene++;
                    // Scenes 2 to 6 advance on angle alone; scene 6 sets timer to 2 for the hold
                    // in scene 7.
                    EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.SpecialStop);
                }
                break;
            case 2:
                // At 35 degrees per second the first swing takes 1 second from -90 to -55 and 2
                // seconds down to -125. Scenes 4 and 5 repeat the swing at double speed, 1 second
                // each, and scene 6 returns to -90 in 0.5 seconds.
                angle += Time.deltaTime * 35f;
                if (angle >= -55f)
                {
                    scene++;
                }
                break;
            case 3:
                angle -= Time.deltaTime * 35f;
                if (angle <= -125f)
                {
                    scene++;
                }
                break;
            case 4:
                angle += Time.deltaTime * 35f * 2f;
                if (angle >= -55f)
                {
                    scene++;
                }
                break;
            case 5:
                angle -= Time.deltaTime * 35f * 2f;
                if (angle <= -125f)
                {
                    scene++;
                }
                break;
            case 6:
                angle += Time.deltaTime * 35f * 2f;
                if (angle >= -90f)
                {
                    scene++;
                    timer = 2f;
                }
                break;
            case 7:
                timer -= Time.deltaTime;
                if (timer <= 0f)
                {
                    scene++;
                    timer = 1f;
                    iTween.ScaleTo(magicSacle.gameObject, iTween.Hash(new object[]
                        {
                            "x",
                            0,
                            "y",
                            0,
                            "time",
                            1f
                        }));
                    // Ends the flash created in scene 0 while the circle shrinks over the last
                    // second.
                    fadeEffect.InitEffect();
                }
                break;
            case 8:
                timer -= Time.deltaTime;
                if (timer <= 0f)
                {
                    end();
                }
                break;
        }
        // This is set after the switch so the particles use this frame's angle.
        FrostBreathObj.transform.localEulerAngles = new Vector3(angle, -90f, 0f);
        if (scene >= 2 && scene <= 7)
        {
            BreathHitCreate();
        }
        base.OnMove();
    }

    private void BreathHitCreate()
    {
        hitTime -= Time.deltaTime;
        if (hitTime <= 0f)
        {
            // Once 50 hits have been made, later calls only tick hitTime and return, so the breath
            // keeps showing but deals no more hits.
            if (_hitNum >= MAX_HIT)
            {
                return;
            }
            hitCreate(new Vector3(950f, 250f, 50f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), 0.1f, true, EnemyStatus.DEAD_TYPE.COLD, 5, 0.02f);
            hitTime = 0.25f;
            // Turns the hit to match the breath: angle + 90 maps the centre angle of -90 to 0
            // degrees on z, and the sweep limits to 35 and -35.
            getHitObj().transform.eulerAngles = new Vector3(0f, 0f, angle + 90f);
            SoundManager.main.Play(SoundManager.SOUND_TYPE.frostimpact, false, 1f, 0.8f);
            // From the double-speed swing onward, hits come every 0.1 seconds instead of every
            // 0.25.
            if (scene >= 4)
            {
                hitTime = 0.1f;
            }
            _hitNum++;
        }
    }

    private void end()
    {
        eraseFrostBreathObj();
        InitEffect();
    }

    private void eraseFrostBreathObj()
    {
        if (FrostBreathObj)
        {
            FrostBreathObj.Clear();
            FrostBreathObj.gameObject.SetActive(false);
        }
    }

    private void RevolutionMagicSacle()
    {
        Vector3 euler = magicSacle.transform.localEulerAngles;
        // Spins the circle at 100 degrees per second in every scene.
        euler.z += Time.deltaTime * 100f;
        magicSacle.transform.localEulerAngles = euler;
    }
}
