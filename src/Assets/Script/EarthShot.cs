/*
 * Plays one falling-earth strike from two chained coroutines; OnMove adds nothing to the base.
 * OnStart resets both particle systems, stops any tween still on the object and starts UpperEarth,
 * which lifts the object by a random offset. FallEarth then moves it to a random point above,
 * tweens it down, and swaps the shot particles for the hit particles. It then creates a hit, plays
 * a sound and shakes the screen, and InitEffect ends the effect 2.5 seconds later.
 */
using System.Collections;
using UnityEngine;

public class EarthShot : EffectMain
{
    [SerializeField]
    private ParticleSystem EartShot;

    [SerializeField]
    private ParticleSystem EartHit;

    private int scene;

    private float angle;

    private float firstAngle;

    private float timer;

    public bool angleShot;

    public EarthShot()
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
        EartShot.gameObject.SetActive(true);
        EartShot.Play();
        EartHit.Clear();
        EartHit.Stop();
        EartHit.gameObject.SetActive(false);
        // Cancels any tween still running on this object, so it cannot stack with the rise that
        // starts next.
        iTween.Stop(base.gameObject);
        StartCoroutine(UpperEarth());
        damageColor = GameConst.EARTH_DAMAGE_COLOR;
    }

    public override void OnMove()
    {
        base.OnMove();
    }

    private IEnumerator UpperEarth()
    {
        // The wait below uses the same random duration, so FallEarth starts just as the linear
        // rise finishes.
        float time = Random.Range(0.8f, 1.2f);
        iTween.MoveAdd(gameObject, iTween.Hash(new object[]
            {
                "x",
                Random.Range(0, 300),
                "y",
                Random.Range(1300, 2000),
                "time",
                time,
                "easeType",
                iTween.EaseType.linear
            }));
        yield return new WaitForSeconds(time);
        StartCoroutine(FallEarth());
    }

    private IEnumerator FallEarth()
    {
        yield return new WaitForSeconds(Random.Range(0.1f, 1f));
        // The object jumps to a random local point before the fall, and the Stop on the next line
        // cancels anything left of the rise tween.
        base.transform.localPosition = new Vector3(Random.Range(-400, 400), Random.Range(800, 1200), 0f);
        iTween.Stop(gameObject);
        float time = Random.Range(0.2f, 1.5f);
        iTween.MoveTo(gameObject, iTween.Hash(new object[]
            {
                "x",
                Random.Range(-125, 250),
                "y",
                Random.Range(-150, 100),
                "time",
                time,
                "easeType",
                iTween.EaseType.linear,
                "islocal",
                true
            }));
        // The hit is created only after the fall tween's full duration, so it lands where the
        // object stopped.
        yield return new WaitForSeconds(time);
        EartHit.Play();
        EartHit.gameObject.SetActive(true);
        EartShot.gameObject.SetActive(false);
        SoundManager.main.Play(SoundManager.SOUND_TYPE.earthimpact, false, 1f, 0.8f);
        hitCreate(new Vector3(180f, 180f, 50f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), 0.3f, true, EnemyStatus.DEAD_TYPE.RANDOM, 6, 1f);
        ShackManager.getInstance().shake(10f);
        // Leaves 2.5 seconds for the hit particles to play before InitEffect ends the effect.
        yield return new WaitForSeconds(2.5f);
        InitEffect();
    }
}
