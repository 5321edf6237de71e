/*
 * Creates Max_Hit hits at HitIntervalTime steps from the FirePoint offset, then waits one second
 * and ends the effect. OnStart resets the count and offset, and OnMove runs a two-scene machine on
 * a countdown timer. Subclasses can replace the offset after calling the base OnStart, as
 * FireBreathUnder does.
 */
using UnityEngine;

public class FireBreath : EffectMain
{
    [SerializeField]
    private ParticleSystem BreathObj;

    private int scene;

    private float timer;

    protected int hitNum;

    [SerializeField]
    protected Vector3 FireSize;

    protected Vector3 FirePoint;

    [SerializeField]
    protected int Max_Hit = 5;

    [SerializeField]
    protected float HitIntervalTime = 0.3f;

    public FireBreath()
    {
    }

    public override void OnStart(EffectMain main)
    {
        base.OnStart(main);
        scene = 0;
        BreathObj.Clear();
        SoundManager.main.Play(SoundManager.SOUND_TYPE.FrameHit, false, 1f, 0.8f);
        hitNum = Max_Hit;
        FirePoint = new Vector3(150f, 0f, 0f);
        damageColor = GameConst.FIRE_DAMAGE_COLOR;
    }

    public override void OnMove()
    {
        base.OnMove();
        timer -= Time.deltaTime;
        switch (scene)
        {
            case 0:
                if (timer <= 0f)
                {
                    // hitNum counts down from Max_Hit, so with the default 5 the first two hits
                    // pass false and the last three pass true.
                    bool finalHit = false;
                    if (hitNum <= 3)
                    {
                        finalHit = true;
                    }
                    // Each hit gets 1/Max_Hit as its last argument, which is 0.2 with the default
                    // 5.
                    hitCreate(FireSize, new Vector3(0f, 0f, 0f), FirePoint, 0.3f, finalHit, EnemyStatus.DEAD_TYPE.HOT, 5, 1f / Max_Hit);
                    timer = HitIntervalTime;
                    hitNum--;
                    if (hitNum <= 0)
                    {
                        // After the last hit, timer becomes a one-second countdown before the
                        // effect ends.
                        scene++;
                        timer = 1f;
                    }
                }
                break;
            case 1:
                if (timer <= 0f)
                {
                    InitEffect();
                }
                break;
        }
    }
}
