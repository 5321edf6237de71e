/*
 * Runs a character's hit reaction. Damage starts a 0.5-second timer and takes the damage off the
 * battle timer. DamageMove, called each frame, pushes the character left, flashes it, and returns
 * act_Status to NORMAL when the timer runs out.
 */
using UnityEngine;

/// <summary>
/// キャラクター行動パーツ
/// </summary>
public class CharaBase_Damage
{
	private CharaBase _charaBase;
	public CharaBase_Damage(CharaBase chara){
		_charaBase = chara;
	}

    /// <summary>
    /// ダメージ
    /// </summary>
    private float damageTimer;
    private float flashTimer;
    private bool flashOnOff;
    private float alphe = 1.0f;

    private const float MAX_DAMAGE_TIMER = 0.5f;

    /// <summary>
    /// ダメージ
    /// </summary>
    /// <param name="damage"></param>
    public void Damage(float damage)
    {
        // Damage does not reset flashTimer, so the first flash toggle after a new hit may come
        // sooner than 0.05 seconds.
        this.damageTimer = MAX_DAMAGE_TIMER;
        this.alphe = 1f;
        this.flashOnOff = true;

        UI_Battle.main.SetTimeDamageDisplay(true);

        GameManager.getInstance().GetBattleManager().GetBattleTimer().AddTimer(-damage);
    }

    /// <summary>
    /// ダメージ移動
    /// </summary>
    public void DamageMove()
    {
        var pos = _charaBase.transform.localPosition;
        pos.x -= Time.deltaTime * 200f;
        // The push is 200 units per second and stops at x = -350.
        if (pos.x <= -350f)
        {
            pos.x = -350f;
        }
        _charaBase.transform.localPosition = pos;

        this.damageTimer -= Time.deltaTime;
        this.flashTimer += Time.deltaTime;
        if (this.flashTimer >= 0.05)
        {
            this.flashTimer = 0.0f;
            // Alpha alternates between 1 and 0.5 every 0.05 seconds.
            flashOnOff = (flashOnOff == true ) ? false : true;
            if (flashOnOff)
            {
                this.alphe = 1f;
            }
            else
            {
                this.alphe = 0.5f;
            }
        }
        if (this.damageTimer <= 0f)
        {
            _charaBase.status.act_Status = CharaStatus.CHARA_ACT_STATUS.NORMAL;
            this.damageTimer = 0f;
            this.alphe = 1f;
        }
        // Green and blue are 1 - timer/0.5/2, so they start at 0.5 for a red tint and reach 1 at
        // timer 0; at timer 0.25 they are 0.75.
        _charaBase.getCharaAnime().setColor(1.0f, 1f - (this.damageTimer / MAX_DAMAGE_TIMER / 2f), 1f - (this.damageTimer / MAX_DAMAGE_TIMER / 2f), alphe);
    }
}
