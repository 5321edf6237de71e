/*
 * FireBreath variant that puts its hits 150 units below the effect instead of ahead of it and
 * keeps the effect 70 units right of the character's anime base point every frame.
 */
using UnityEngine;

public class FireBreathUnder : FireBreath
{
    public FireBreathUnder()
    {
    }

    public override void OnStart(EffectMain main)
    {
        base.OnStart(main);
        hitNum = Max_Hit;
        FirePoint = new Vector3(0f, -150f, 0f);
        damageColor = GameConst.FIRE_DAMAGE_COLOR;
    }

    public override void OnMove()
    {
        base.OnMove();
        Vector3 position = getcharadata().GetAnimePointBase();
        position.x += 70f;
        base.transform.localPosition = position;
    }
}
