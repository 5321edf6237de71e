/*
 * Floats upward at 165 units per second for the one second set in OnStart, then hands itself back
 * through InitEffect.
 */
using UnityEngine;

public class LvUpMove : EffectMain
{
    [SerializeField]
    private tk2dSprite numOriginal;


    private float timer;

    public override void OnAwake()
    {
        base.OnAwake();
    }

    public override void OnStart(EffectMain main)
    {
        base.OnStart(main);
        timer = 1;
    }

    public override void OnMove()
    {
        timer -= Time.deltaTime;
        Vector3 pos = transform.localPosition;

        pos.y += Time.deltaTime * 165;

        transform.localPosition = pos;

        if (timer <= 0)
        {
            InitEffect();

        }

    }


}
