/*
 * Keeps a frost barrier centred on a target character and creates a hit around it every 0.25
 * seconds. SetTargetChara has to be called before the first OnMove, which reads the target's
 * position every frame. The scene machine starts the particles, waits one second, and then runs a
 * ten-second countdown. The effect ends when that countdown runs out or after MAX_HIT hit erase
 * events, each of which spawns a FrostBirst where the erased hit was.
 */
using UnityEngine;

public class FrostBaria : EffectMain
{
    [SerializeField]
    private ParticleSystem FrostShotOriginal;

    private int scene;

    private float angle;

    private float timer;

    private const float DISTANCE = 150f;

    private CharaBase targetChara;

    private float firstAngle;

    private float hitTimer;

    private int hitNum;

    private const int MAX_HIT = 20;

    public FrostBaria()
    {
    }

    public override void OnStart(EffectMain main)
    {
        base.OnStart(main);
        scene = 0;
        eraseFrostShotObj();
        damageColor = GameConst.FROST_DAMAGE_COLOR;
        hitNum = MAX_HIT;
    }

    public void SetTargetChara(CharaBase chara)
    {
        targetChara = chara;
    }

    public void SetFirstAngle(float ang)
    {
        firstAngle = ang;
    }

    public override void OnMove()
    {
        // Follows the target every frame, so targetChara must already be set when this first runs.
        base.transform.localPosition = targetChara.GetAnimePointBase();
        switch (scene)
        {
            case 0:
                scene++;
                FrostShotOriginal.gameObject.SetActive(true);
                FrostShotOriginal.Play(true);
                timer = 0f;
                angle = firstAngle;
                break;
            case 1:
                timer += Time.deltaTime;
                if (timer >= 1f)
                {
                    // timer is reused: after one second counting up, it becomes a ten-second
                    // countdown for scene 2.
                    timer = 10f;
                    scene++;
                }
                break;
            case 2:
                angle += Time.deltaTime * 150f;
                timer -= Time.deltaTime;
                if (timer <= 0f)
                {
                    end();
                }
                break;
        }
        hitTimer += Time.deltaTime;
        // This runs in every scene, outside the scene machine, so hits arrive at 0.25-second steps
        // even while scenes 0 and 1 are still running.
        if (hitTimer >= 0.25f)
        {
            hitTimer = 0f;
            hitCreate(new Vector3(170f, 170f, 50f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), 0.1f, true, EnemyStatus.DEAD_TYPE.COLD, 4, 0.05f);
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
        // hitNum starts at 20 and drops by one per event, so the sound plays when the count before
        // the decrement is 20, 16, 12, 8 or 4.
        if (hitNum % 4 == 0)
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.frostimpact, false, 1f, 0.8f);
        }
        FrostBirst birst = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.FrostBirst).GetComponent<FrostBirst>();
        birst.birstSetting(obj.transform.localPosition, this, 150f, 0f);
        hitNum--;
        // After 20 erase events the effect ends even if the countdown still has time left.
        if (hitNum <= 0)
        {
            end();
        }
        base.HitEraseEvent(obj);
    }

    private void eraseFrostShotObj()
    {
        if (FrostShotOriginal)
        {
            FrostShotOriginal.Clear();
            FrostShotOriginal.gameObject.SetActive(false);
        }
    }
}
