/*
 * Sends a lance straight along its own z rotation and keeps one hit on it, each new hit carrying
 * four fifths of the previous power. OnFirstMove creates the first hit. When a hit is erased,
 * HitEraseEvent spawns a small impact, adds 0.35 seconds to the lifetime timer and clears
 * _isNowHit, so OnMove creates the next hit 0.1 seconds later. The effect ends once timer reaches
 * two seconds.
 */
using UnityEngine;

public class LanceShot : EffectMain
{
    private float timer;

    private bool isStop;

    private float _speed;

    private float _hitCrateTimer;

    private bool _isNowHit;

    private int _hitNum;

    private float _power = 1f;

    public LanceShot()
    {
    }

    public override void OnFirstMove()
    {
        _hitCrateTimer = 0f;
        _power = 1f;
        _hitNum = 0;
        base.OnFirstMove();
        timer = 0f;
        isStop = false;
        _speed = 25f;
        CreateHit();
        SoundManager.main.Play(SoundManager.SOUND_TYPE.AxGesture, false, 1f, 0.8f);
    }

    public override void OnMove()
    {
        base.OnMove();
        if (!isStop)
        {
            moveStraight();
        }
        timer += Time.deltaTime;
        if (timer >= 2f)
        {
            InitEffect();
        }
        // _isNowHit stays true while a hit exists, so a new one is made only after the previous
        // hit is erased.
        if (!_isNowHit)
        {
            _hitCrateTimer -= Time.deltaTime;
            if (_hitCrateTimer <= 0f)
            {
                CreateHit();
            }
        }
    }

    public override void HitEraseEvent(GameObject obj)
    {
        // Each erase brings the end closer: with no erases the lance lasts two seconds, and after
        // five erases only about a quarter of a second.
        _hitCrateTimer = 0.1f;
        _isNowHit = false;
        timer += 0.35f;
        EffectMain impact = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Impuct);
        if (impact == null)
        {
            return;
        }
        impact.transform.localScale = new Vector3(0.4f, 0.4f);
        impact.transform.localPosition = base.transform.localPosition;
        // The impact sound plays only for the first erase, but every erase spawns an impact.
        if (_hitNum == 0)
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.Impact, false, 1f, 0.8f);
        }
        _hitNum++;
        base.HitEraseEvent(obj);
    }

    private void moveStraight()
    {
        base.transform.localPosition = Lib_MoveBase.MoveAngle(base.transform.localPosition, base.transform.localEulerAngles.z, _speed);
    }

    private void CreateHit()
    {
        _isNowHit = true;
        hitCreate(new Vector3(25f, 50f, 50f), new Vector3(0f, 0f, 0f), new Vector3(25f, 0f, 0f), 4f, true, EnemyStatus.DEAD_TYPE.STRAIGHT, 1, _power);
        // Power decays geometrically, so the first four hits get 1, 0.8, 0.64 and 0.512.
        _power = _power / 5f * 4f;
    }
}
