/*
 * Runs a countdown that serves as the player's life in battle. SetTimer loads the player's HP as
 * both the current and maximum values and sends the player's name, icon and life to the battle UI.
 * Once started, UpdateTimer is called every frame: it drains the time, clamps it at zero and
 * raises OnTimeEnd, then refreshes the life display.
 */
using UnityEngine;

public class BattleTimer
{
    bool moveFlag;
    float battleTime;
    float maxTimer;

    /// <summary>
    /// 経過時間終了イベント
    /// </summary>
    public event System.Action OnTimeEnd;

    public void   UpdateTimer()
    {
        if (moveFlag)
        {
            // Subtracting Time.deltaTime drains one unit per real second at any frame rate; at 60
            // fps each frame removes about 0.0167.
            battleTime -= Time.deltaTime;
            if (battleTime <= 0)//0.0fより時速を差し引けば、バトル終了
            {
                battleTime = 0.0f;
                OnTimeEnd();
            }
            UI_Battle.main.UpdateLifePoint(battleTime, true, false);
        }
    }

    //タイマーのスタート
    public void StartTimerMove()
    {
        moveFlag = true;
    }
    //タイマーのストップ
    public void StopTimerMove()
    {
        moveFlag = false;
    }


    //ライフ計算しゅとくタイムと最大
    public void SetTimer()
    {
        float time = GameManager.getInstance().specialItemDataBase.GetPlayerHp();
        maxTimer = time;
        battleTime = time;

        string playerName = PlayerManager.GetInstance().GetPlayer(0).skillFixingStatus.player_name;
        string playerIcon = SkillStatusFixingManager.getInstance().getSkillData(PlayerManager.GetInstance().GetPlayer(0).charakind).charaIcon;
        UI_Battle.main.SettingMaxLife(time, playerName, playerIcon, true);
        UI_Battle.main.UpdateLifePoint(time, true, false);
    }

    public void AddTimer(float timer)
    {
        battleTime += timer;

        // Example: max 100 and current 95, AddTimer(10) gives 105, which is clamped to 100;
        // negative amounts are not floored here.
        if (battleTime > maxTimer)//ごういんに、最大变更
        {
            battleTime = maxTimer;
        }
    }
    public float GetTimer()
    {
        return battleTime;
    }
    public float GetMaxTimer()
    {
        return maxTimer;
    }

    public bool IsStartTimer()
    {
        return moveFlag;
    }
}
