/*
 * Fires a frost shot at the enemy. With effect pattern ANGLE_SHOT it launches veered 45 to 89
 * degrees to one side and curves back onto the enemy. Scene 0 sets the angles and particles, scene
 * 1 waits a short delay, and scene 2 creates one hit and flies for up to five seconds. The first
 * hit erase during the flight bursts the shot and moves to scene 3, which ends the effect two
 * seconds later.
 */
using UnityEngine;

public class FrostShot : EffectMain
{
    [SerializeField]
    private ParticleSystem FrostShotOriginal;

    private int scene;

    private float angle;

    private float firstAngle;

    private float timer;

    private const int ANGLE_SHOT = 1;

    public FrostShot()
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
        eraseFrostShotObj();
        damageColor = GameConst.FROST_DAMAGE_COLOR;
    }

    public override void OnMove()
    {
        switch (scene)
        {
            case 0:
                scene++;
                angle = CalculationEnemyAngle();
                firstAngle = 0f;
                if (GetEffectPattern() == ANGLE_SHOT)
                {
                    // Random.Range(0, 2) with ints returns 0 or 1, so each side is equally likely,
                    // and Random.Range(45, 90) returns 45 to 89.
                    if (Random.Range(0, 2) == 0)
                    {
                        firstAngle += Random.Range(45, 90);
                    }
                    else
                    {
                        firstAngle -= Random.Range(45, 90);
                    }
                }
                FrostShotOriginal.Clear();
                FrostShotOriginal.gameObject.SetActive(true);
                FrostShotOriginal.Play(true);
                FrostShotOriginal.transform.parent = base.transform;
                FrostShotOriginal.transform.localPosition = new Vector3(0f, 0f, -200f);
                if (GetEffectPattern() == ANGLE_SHOT)
                {
                    // The angled shot waits 0.45 seconds before launching and the straight one
                    // waits 0.15.
                    timer = 0.45f;
                }
                else
                {
                    timer = 0.15f;
                }
                break;
            case 1:
                timer -= Time.deltaTime;
                if (timer <= 0f)
                {
                    timer = 5f;
                    scene++;
                    hitCreate(new Vector3(5f, 5f, 50f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), 4f, true, EnemyStatus.DEAD_TYPE.COLD, 1, 0.1f);
                }
                break;
            case 2:
                // firstAngle is the offset from the enemy direction and shrinks at 120 degrees per
                // second, so a 60-degree veer closes in 0.5 seconds.
                if (GetEffectPattern() == ANGLE_SHOT && firstAngle != 0f)
                {
                    if (firstAngle > 0f)
                    {
                        firstAngle -= Time.deltaTime * 120f;
                        if (firstAngle <= 0f)
                        {
                            firstAngle = 0f;
                            // When the offset reaches zero, the enemy angle is sampled again so
                            // the shot heads for the enemy's current spot. The straight pattern
                            // keeps the angle from scene 0.
                            angle = CalculationEnemyAngle();
                        }
                    }
                    else if (firstAngle < 0f)
                    {
                        firstAngle += Time.deltaTime * 120f;
                        if (firstAngle >= 0f)
                        {
                            firstAngle = 0f;
                            angle = CalculationEnemyAngle();
                        }
                    }
                }
                // Moves with step 10 along the enemy angle plus whatever offset remains.
                base.transform.localPosition = Lib_MoveBase.MoveAngle(base.transform.localPosition, angle + firstAngle, 10f);
                timer -= Time.deltaTime;
                if (timer <= 0f)
                {
                    end();
                }
                break;
            case 3:
                timer -= Time.deltaTime;
                if (timer <= 0f)
                {
                    end();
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
        // Only the first erase during the flight bursts the shot, and the change to scene 3 keeps
        // later erase events from spawning more bursts.
        if (scene == 2)
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.frostimpact, false, 1f, 0.8f);
            scene = 3;
            // Hides the shot particles so only the FrostBirst shows during the two seconds scene 3
            // waits.
            eraseFrostShotObj();
            FrostBirst birst = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.FrostBirst).GetComponent<FrostBirst>();
            birst.birstSetting(base.transform.localPosition, this, 250f, 1f);
            timer = 2f;
        }
        base.HitEraseEvent(obj);
    }

    private void eraseFrostShotObj()
    {
        FrostShotOriginal.Clear();
        FrostShotOriginal.gameObject.SetActive(false);
    }
}
