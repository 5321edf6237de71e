/*
 * Reads and updates per-stage progress kept in SaveSystemData arrays indexed by stage id: current
 * level, best level reached, play count and a start timestamp. The current stage comes from
 * BattleManager.NowStageId, and each stage's rank comes from StageDataBaseManager. RANDOM stages
 * get a timer when their level is raised. CheckStageReset later clears that timer and the play
 * count once the rank's reset hours have passed, which lets IsPlayRandomStage allow plays again.
 * The class also keeps a daily free-reset counter, the random stage rotation and a total clear
 * count in the general save values.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class StageDataSaveLoad {
    /// <summary>
    /// Plays allowed per RANDOM stage before IsPlayRandomStage refuses, until CheckStageReset
    /// zeroes the count.
    /// </summary>
    public const int RANDOM_STAGE_MAX_PLAY_NUM = 3;
    private BattleManager _battleManager;
    private SaveSystemData _saveSystemData;

    public StageDataSaveLoad(BattleManager battleManager, SaveSystemData saveSystemData) {
        _battleManager = battleManager;
        _saveSystemData = saveSystemData;
    }

    public int GetStageLevel(int id) {
        return _saveSystemData.save_stage_level[id];
    }

    public int GetStageLevelMemory(int id) {
        return _saveSystemData.save_stage_levelMemory[id];

    }

    /// <summary>
    /// True if any playable stage of this rank still has a best level of exactly 1.
    /// </summary>
    public bool IsExistenceNewStage(StageDataBase.STAGE_RANK rank) {
        foreach (StageDataBase sdb in StageDataBaseManager.getInstance().GetPlayOkStage(rank)) {
            if (_saveSystemData.save_stage_levelMemory[sdb.stageId] == 1) {
                return true;
            }
        }
        return false;
    }

    public int GetStagePlayNum(int id) {
        return _saveSystemData.save_stage_PlayNum[id];

    }

    public int GetNowStageLevel() {
        return GetStageLevel(_battleManager.NowStageId);
    }

    public int GetNowStageLevelToStageTypeVal() {
        return GetStageLevelToStageTypeVal(_battleManager.NowStageId);
    }

    /// <summary>
    /// NORMAL, RANDOM and RAID stages add 2 per full 5 levels and 3 per full 10 levels, using
    /// integer division. Other ranks return the level unchanged. For example, level 23 gives 23 +
    /// 4*2 + 2*3 = 37.
    /// </summary>
    public int GetStageLevelToStageTypeVal(int id) {
        int level = GetStageLevel(id);
        int ret = level;

        StageDataBase sdb = StageDataBaseManager.getInstance().GetStage(id);
        switch (sdb.rank) {
            case StageDataBase.STAGE_RANK.RANDOM:
            case StageDataBase.STAGE_RANK.NORMAL:
            case StageDataBase.STAGE_RANK.RAID:
                ret += level / 5 * 2;
                ret += level / 10 * 3;
                break;
        }


        return ret;
    }

    /// <summary>
    /// Adds to the current stage's level. When the new level passes the stored best, it returns how
    /// far it passed and raises the best; otherwise it returns 0. For example, from level 4 with
    /// best 5, adding 3 gives level 7 and returns 2. Any call while the stage's timer is 0 also
    /// tries to start it, which SetStageTime only does for RANDOM stages.
    /// </summary>
    public int AddNowStageLevel_ReturnNewRecord(int level) {

        int id = _battleManager.NowStageId;
        _saveSystemData.save_stage_level[id] += level;
        int newSaveLevel = 0;
        if (_saveSystemData.save_stage_level[id] > _saveSystemData.save_stage_levelMemory[id]) {
            newSaveLevel = _saveSystemData.save_stage_level[id] - _saveSystemData.save_stage_levelMemory[id];
            _saveSystemData.save_stage_levelMemory[id] = _saveSystemData.save_stage_level[id];
        }

        if (GetStagePlayTime(_battleManager.NowStageId) == 0) {
            SetStageTime(_battleManager.NowStageId);
        }

        return newSaveLevel;
    }

    /// <summary>
    /// This count is checked against RANDOM_STAGE_MAX_PLAY_NUM by IsPlayRandomStage.
    /// </summary>
    public void AddStagePlayNum() {
        _saveSystemData.save_stage_PlayNum[_battleManager.NowStageId]++;
    }



    /// <summary>
    /// Creates the timer array, sized STAGE_MAX and all zeros, the first time it is read, so a save
    /// without timers reads 0, meaning no timer is running. Stored values are DateTime.Now ticks.
    /// </summary>
    public long GetStagePlayTime(int id) {
        if (_saveSystemData.saveStageTimer == null) {
            _saveSystemData.saveStageTimer = new long[SaveSystemData.STAGE_MAX];
        }
        return _saveSystemData.saveStageTimer[id];
    }

    /// <summary>
    /// Returns empty when no timer is running. Otherwise it builds hours:minutes:seconds left until
    /// the rank's reset hour, field by field from the elapsed span, without zero padding. For
    /// RANDOM (3 hours) with 1h 20m 5s elapsed, it gives "1:39:54".
    /// </summary>
    public string GetStageTimeSpanMsg(int id) {
        if (GetStagePlayTime(id) == 0) {
            return string.Empty;
        }

        TimeSpan ts = GetStageTimeSpan(id);
        int resetHour = GetResetHour(id);
        string msg = string.Empty;
        msg = (resetHour - ts.Hours - 1) + ":";
        msg += (59 - ts.Minutes) + ":";
        msg += (59 - ts.Seconds);          

        return msg;

    }

    /// <summary>
    /// The outer loop makes a single pass that gathers the playable RANDOM stages. For each one
    /// with a running timer, it clears the timer and play count once at least GetResetHour hours
    /// have elapsed.
    /// </summary>
    public void CheckStageReset() {
        List<StageDataBase> allStage = new List<StageDataBase>();
        for (int i = 0; i < 1; i++) {
            List<StageDataBase> getStage = null;

            if (i == 0) {
                getStage = StageDataBaseManager.getInstance().GetPlayOkStage(StageDataBase.STAGE_RANK.RANDOM);
            }


            foreach (StageDataBase sdb in getStage) {
                allStage.Add(sdb);
            }
        }

        foreach (StageDataBase sdb in allStage) {
            int id = sdb.stageId;
            StageDataBase ssdb = StageDataBaseManager.getInstance().GetStage(id);

            if (ssdb.rank == StageDataBase.STAGE_RANK.RANDOM) {
                if (_saveSystemData.saveStageTimer[id] != 0) {
                    int resetHour = GetResetHour(id);

                    if (GetStageTimeSpan(id).TotalHours >= resetHour) {
                        _saveSystemData.saveStageTimer[id] = 0;
                        _saveSystemData.save_stage_PlayNum[id] = 0;

                    }
                }
            }
        }

    }

    /// <summary>
    /// Sets the stage back to level 1 but keeps its best level. A free reset increments the
    /// free-reset count and stores the current ticks, which CheckFreeResetOn later checks through
    /// SaveLoad.IsOneDayCheck.
    /// </summary>
    public void ResetStage(int id, bool isFree) {
        _saveSystemData.save_stage_level[id] = 1;
        if (isFree) {
            _saveSystemData.addSaveData(SaveLoad.SAVE_KIND.KIND_FREE_RESET, 1);
            System.DateTime dt = System.DateTime.Now;
            _saveSystemData.saveDataValLong[(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_STAGE_RESET]
                            = dt.Ticks;
        }
        else {
        }
    }

    /// <summary>
    /// Only entries at 1 or above are set to 1, so entries below 1 keep their value; best levels
    /// are untouched.
    /// </summary>
    public void AllStageLevelReset() {
        for (int i = 0; i < _saveSystemData.save_stage_level.Length; i++) {
            if (_saveSystemData.save_stage_level[i] >= 1) {
                _saveSystemData.save_stage_level[i] = 1;
            }
        }
    }

    /// <summary>
    /// Sums the levels gained above 1 over stages whose level is at least 1. For example, levels 1,
    /// 4 and 0 give 0 + 3 + 0 = 3.
    /// </summary>
    public int GetAllStageLevelNum() {
        int ret = 0;
        for (int i = 0; i < _saveSystemData.save_stage_level.Length; i++) {
            if (_saveSystemData.save_stage_level[i] >= 1) {
                ret += _saveSystemData.save_stage_level[i] - 1;
            }
        }

        return ret;
    }

    /// <summary>
    /// Zeroes the free-reset count when SaveLoad.IsOneDayCheck returns true for the stored
    /// free-reset timestamp.
    /// </summary>
    public void CheckFreeResetOn() {
        if (SaveLoad.IsOneDayCheck(SaveLoad.SAVE_LONG_KIND.KIND_LONG_STAGE_RESET)) {
            _saveSystemData.setSaveData(SaveLoad.SAVE_KIND.KIND_FREE_RESET, 0);
        }
    }

    /// <summary>
    /// Free resets left out of 5. The count only returns to 0 through CheckFreeResetOn, and
    /// IsFreeReset refuses at 5 or more.
    /// </summary>
    public int GetFreeResetNum() {
        return 5 - _saveSystemData.getSaveData(SaveLoad.SAVE_KIND.KIND_FREE_RESET);
    }

    public bool IsFreeReset() {
        if (_saveSystemData.getSaveData(SaveLoad.SAVE_KIND.KIND_FREE_RESET) >= 5) {
            return false;
        }
        return true;

    }




    /// <summary>
    /// Hours before a stage's timer expires, chosen by rank; any other rank gets 0.
    /// </summary>
    private int GetResetHour(int id) {
        StageDataBase sdb = StageDataBaseManager.getInstance().GetStage(id);
        int resetHour = 0;
        switch (sdb.rank) {
            case StageDataBase.STAGE_RANK.NORMAL:
                resetHour = 12;
                break;
            case StageDataBase.STAGE_RANK.RANDOM:
                resetHour = 3;
                break;
            case StageDataBase.STAGE_RANK.RAID:
                resetHour = 24;
                break;
        }

        return resetHour;
    }

    /// <summary>
    /// Elapsed time since the stored timestamp; with no timer (0), this is the span since tick 0.
    /// </summary>
    private TimeSpan GetStageTimeSpan(int id) {
        return new TimeSpan(System.DateTime.Now.Ticks - GetStagePlayTime(id));
    }

    /// <summary>
    /// Only RANDOM stages get a timestamp, so other ranks keep 0 in the timer array.
    /// </summary>
    private void SetStageTime(int id) {
        StageDataBase sdb = StageDataBaseManager.getInstance().GetStage(id);
        if (sdb.rank == StageDataBase.STAGE_RANK.RANDOM) {
            System.DateTime dt = System.DateTime.Now;
            _saveSystemData.saveStageTimer[id] = dt.Ticks;
        }
    }

    /// <summary>
    /// Clears every existing slot to 0, then writes the new order over them, appending when the new
    /// list is longer; slots beyond a shorter new list stay 0. When first is false and at least one
    /// stage came back, it stores the current ticks as the rotation time. The result is saved
    /// immediately.
    /// </summary>
    public void ShuffleRandomStage(bool first) {
        List<int> shuffleStage = StageDataBaseManager.getInstance().GetShuffleRandomStage();

        for (int i = 0; i < _saveSystemData.save_RandomStage.Count; i++) {
            _saveSystemData.save_RandomStage[i] = 0;
        }

        for (int i = 0; i < shuffleStage.Count; i++) {
            if (_saveSystemData.save_RandomStage.Count <= i) {
                _saveSystemData.save_RandomStage.Add(shuffleStage[i]);
            }
            else {
                _saveSystemData.save_RandomStage[i] = shuffleStage[i];
            }
        }

        if (!first) {
            if (shuffleStage.Count >= 1) {
                System.DateTime dt = System.DateTime.Now;
                _saveSystemData.saveDataValLong[(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_RANDOM_STAGE_RESET]
                            = dt.Ticks;
            }
        }

        SaveLoad.SaveAll();
    }

    public List<int> GetRandomStage() {
        return _saveSystemData.save_RandomStage;
    }

    /// <summary>
    /// A stage stays playable while its play count is below RANDOM_STAGE_MAX_PLAY_NUM.
    /// </summary>
    public bool IsPlayRandomStage(int id) {
        if (GetStagePlayNum(id) >= RANDOM_STAGE_MAX_PLAY_NUM) {
            return false;
        }

        return true;
    }


    /// <summary>
    /// Adds to the running total of cleared stages kept in the general save values; addNum defaults
    /// to 1.
    /// </summary>
    public void AddClearStageNum(int addNum = 1) {
        int num = _saveSystemData.getSaveData(SaveLoad.SAVE_KIND.KIND_STAGE_CLEAR);
        num += addNum;
        _saveSystemData.setSaveData(SaveLoad.SAVE_KIND.KIND_STAGE_CLEAR, num);
    }

    public int GetClearStageNum() {
        return _saveSystemData.getSaveData(SaveLoad.SAVE_KIND.KIND_STAGE_CLEAR);
    }
}
