/*
 * Builds the text for a scrollable OK dialog that lists special-item stat bonuses, either as
 * current totals or as the gain since a stored snapshot. MemoryBeforeItemData stores all-member
 * totals, per-character values for seven characters and an empty skill list in the static
 * _memoryData. AddSkillData then appends skill events, and IsDifferenceSpecialItem and
 * MakeDifferenceItemPowerUpMsg compare the database's current values with that snapshot, so
 * MemoryBeforeItemData has to run before them. MakePowerUpText is the shared builder. It combines
 * all-member lines, per-character lines from CreateAllMemberParameterMsg and, unless offMsg is
 * set, skill lines from MakeSkillMsg.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MakeSpecialItemParameterWindow
{
    /// <summary>
    /// Picks the label and unit that CreateAllMemberParameterMsg prints; only Power adds a "%"
    /// unit.
    /// </summary>
    public enum Parameter
    {
        Power,
        Life,
        AddDamage
    }

    /// <summary>
    /// Snapshot shared by all static methods. It stays null until MemoryBeforeItemData runs, and
    /// while it is null AddSkillData and MakeSkillMsg do nothing.
    /// </summary>
    private static MakeSpecialItemParameterWindow.MemoryDatas _memoryData;

    /// <summary>
    /// Shows the current totals with per-character arrays taken straight from the database. offMsg
    /// is true, so skill lines are left out and an empty result falls back to the collect-items
    /// hint.
    /// </summary>
    public static DialogBase MakeSpecialItemParamaeter()
    {
        SpecialItemDataBase specialItemDataBase = GameManager.getInstance().specialItemDataBase;
        return MakeSpecialItemParamaeter("どうぐ効果一覧", specialItemDataBase.GetAllAddPower(), specialItemDataBase.GetAllAddHP(), specialItemDataBase.GetAllAddDamage(), true, specialItemDataBase.GetAddPower(), specialItemDataBase.GetAddHp());
    }

    /// <summary>
    /// Builds the text first, then creates an M-size OK dialog with no parent object and turns on
    /// scrolling so long lists still fit.
    /// </summary>
    public static DialogBase MakeSpecialItemParamaeter(string title, float allPower, float allLife, int allAddDamage, bool offMsg = false, float[] AddPowers = null, float[] AddHPs = null)
    {
        string msg = MakePowerUpText(allPower, allLife, allAddDamage, offMsg, AddPowers, AddHPs);
        var dialog = DialogManager.GetInstance().createDialog(null, title, msg, DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.M);
        dialog.OnScroll();
        return dialog;
    }

    /// <summary>
    /// Appends lines in a fixed order: all-member power, per-character power, all-member HP,
    /// per-character HP, all-member extra damage, then skills. Each all-member line appears only
    /// for a strictly positive value, so zero or negative inputs add nothing. Null per-character
    /// arrays add no per-character lines.
    /// </summary>
    public static string MakePowerUpText(float allPower, float allLife, int allAddDamage, bool offMsg = false, float[] AddPowers = null, float[] AddHPs = null)
    {
        string place = string.Empty;
        SpecialItemDataBase specialItemDataBase = GameManager.getInstance().specialItemDataBase;
        if (0f < allPower)
        {
            place = string.Concat(new string[]
            {
                place,
                "全員の攻撃アップ ",
                allPower.ToString("F2"),
                "%\n"
            });
        }
        // Per-character values are passed with allPower as the base, so a character's line shows
        // only the part above the shared bonus.
        place += MakeSpecialItemParameterWindow.CreateAllMemberParameterMsg(MakeSpecialItemParameterWindow.Parameter.Power, AddPowers, allPower);
        if (0f < allLife)
        {
            place = place + "全員のHPアップ " + allLife.ToString("F2") + "\n";
        }
        place += MakeSpecialItemParameterWindow.CreateAllMemberParameterMsg(MakeSpecialItemParameterWindow.Parameter.Life, AddHPs, allLife);
        if (0 < allAddDamage)
        {
            // Extra damage is printed as a range from 0 up to allAddDamage, e.g. 30 gives "0〜30".
            place = string.Concat(new object[]
            {
                place,
                "全員の追加ダメージアップ 0〜",
                allAddDamage,
                "\n"
            });
        }

        // offMsg true suppresses the skill event lines entirely.
        place += offMsg ? string.Empty : MakeSpecialItemParameterWindow.MakeSkillMsg();

        // When nothing was appended, offMsg picks the fallback: the collect-items hint for the
        // totals view, or the no-growth line for the difference view.
        if (place.Length == 0)
        {
            if (offMsg)
            {
                place += "なんの効果も発動してねぇ！どうぐをあつめるのだ！";
            }
            else
            {
                place += "今回のほうしゅうでははまるで成長していない";
            }
        }

        return place;
    }

    /// <summary>
    /// Takes a fresh snapshot for characters 0 to 6, replacing any earlier one. The skill list is
    /// also replaced with an empty one, so skill events recorded before this call are dropped.
    /// </summary>
    public static void MemoryBeforeItemData()
    {
        var specialItemDataBase = GameManager.getInstance().specialItemDataBase;
        _memoryData = new MemoryDatas();

        _memoryData.MemoryAllPower = specialItemDataBase.GetAllAddPower();
        _memoryData.MemoryAllHP = specialItemDataBase.GetAllAddHP();
        _memoryData.MemoryAllAddDamage = specialItemDataBase.GetAllAddDamage();

        for (int i = 0; i < 7; ++i)
        {
            _memoryData.MemoryPower[i] = specialItemDataBase.GetAddPower(i);
            _memoryData.MemoryHP[i] = specialItemDataBase.GetAddHp(i);
            _memoryData.MemoryAddDamage[i] = specialItemDataBase.GetAddDamage(i);
        }

        _memoryData.skillDatas = new List<MemoryDatas.SkillDatas>();
    }

    /// <summary>
    /// Returns true at the first change found. It checks all-member power, HP and extra damage,
    /// then each per-character power and HP entry, then whether any skill event was recorded.
    /// Floats are compared exactly, so any change at all counts.
    /// </summary>
    public static bool IsDifferenceSpecialItem()
    {
        var specialItemDataBase = GameManager.getInstance().specialItemDataBase;

        if (specialItemDataBase.GetAllAddPower() != _memoryData.MemoryAllPower)
        {
            return true;
        }

        if (specialItemDataBase.GetAllAddHP() != _memoryData.MemoryAllHP)
        {
            return true;
        }

        if (specialItemDataBase.GetAllAddDamage() != _memoryData.MemoryAllAddDamage)
        {
            return true;
        }

        for (int i = 0; i < specialItemDataBase.GetAddPower().Length; ++i)
        {
            if (specialItemDataBase.GetAddPower()[i] != _memoryData.MemoryPower[i])
            {
                return true;
            }
        }

        for (int i = 0; i < specialItemDataBase.GetAddHp().Length; ++i)
        {
            if (specialItemDataBase.GetAddHp()[i] != _memoryData.MemoryHP[i])
            {
                return true;
            }
        }

        if (0 < _memoryData.skillDatas.Count)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Records one learn or awakening event for MakeSkillMsg. It is silently ignored when no
    /// snapshot has been taken.
    /// </summary>
    public static void AddSkillData(SkillStatusFixingManager.CHARA_KIND charaKind, int skillIndex, bool isAwakening, bool isLearning)
    {
        if (_memoryData == null)
        {
            return;
        }

        var data = new MemoryDatas.SkillDatas(charaKind, skillIndex, isAwakening, isLearning);
        _memoryData.skillDatas.Add(data);
    }

    /// <summary>
    /// Turns every value into current minus snapshot and feeds the results to MakePowerUpText with
    /// offMsg false. Example: a snapshot power of 2.0 and a current power of 3.5 give allPower 1.5,
    /// printed as "全員の攻撃アップ 1.50%". Unchanged values give 0 and produce no line.
    /// </summary>
    public static string MakeDifferenceItemPowerUpMsg()
    {
        var specialItemDataBase = GameManager.getInstance().specialItemDataBase;

        var AddPowers = new float[7];
        for (int i = 0; i < AddPowers.Length; ++i)
        {
            // Example: character 1 went from 4.0 to 6.0, so this is 2.0; with an all-member gain
            // of 1.5, CreateAllMemberParameterMsg prints 0.50 for that character.
            AddPowers[i] = specialItemDataBase.GetAddPower(i) - _memoryData.MemoryPower[i];
        }

        var AddHPs = new float[7];
        for (int i = 0; i < AddHPs.Length; ++i)
        {
            AddHPs[i] = specialItemDataBase.GetAddHp(i) - _memoryData.MemoryHP[i];
        }

        return MakePowerUpText(specialItemDataBase.GetAllAddPower() - _memoryData.MemoryAllPower, specialItemDataBase.GetAllAddHP() - _memoryData.MemoryAllHP, specialItemDataBase.GetAllAddDamage() - _memoryData.MemoryAllAddDamage, false, AddPowers, AddHPs);
    }

    /// <summary>
    /// Maps character index 0 to 6 to a display name; any other index gives an empty string.
    /// Callers pass CHARA_KIND values cast to int.
    /// </summary>
    private static string MakeCharacterNameMsg(int kind)
    {
        string msg = string.Empty;

        switch (kind)
        {
            case 0:
                msg = "ゆうしゃ";
                break;
            case 1:
                msg = "まほうつかい";
                break;
            case 2:
                msg = "せんし";
                break;
            case 3:
                msg = "ぶどうか";
                break;
            case 4:
                msg = "さむらい";
                break;
            case 5:
                msg = "ひめ";
                break;
            case 6:
                msg = "ぴーちゃん";
                break;
        }

        return msg;
    }

    /// <summary>
    /// For each of seven characters, subtracts baseParam from valList[i] and prints a line only
    /// when the result exceeds 0.01. This skips rounding noise and characters at or below the
    /// shared bonus. Example: valList[2] = 4.25 and baseParam = 1.0 give pow 3.25, printed as the
    /// name for index 2 plus "の攻撃力アップ 3.25%". valList needs at least seven entries.
    /// </summary>
    private static string CreateAllMemberParameterMsg(MakeSpecialItemParameterWindow.Parameter param, float[] valList, float baseParam)
    {
        var place = string.Empty;

        if (valList == null)
        {
            return place;
        }

        for (int i = 0; i < 7; ++i)
        {
            var memberName = MakeCharacterNameMsg(i);

            float pow = valList[i] - baseParam;

            var paramName = string.Empty;
            var unit = string.Empty;

            switch (param)
            {
                case MakeSpecialItemParameterWindow.Parameter.Power:
                    paramName = "攻撃力";
                    unit = "%";
                    break;
                case MakeSpecialItemParameterWindow.Parameter.Life:
                    paramName = "HP";
                    break;
                case MakeSpecialItemParameterWindow.Parameter.AddDamage:
                    paramName = "追加ダメージ";
                    break;
            }

            if (0.01f < pow)
            {
                place += memberName + "の" + paramName + "アップ " + pow.ToString("F2") + unit + "\n";
            }
        }

        return place;
    }

    /// <summary>
    /// Builds one line per recorded event, looking up the skill name through
    /// SkillStatusFixingManager. Awakening takes priority over learning, and an event with neither
    /// flag adds nothing.
    /// </summary>
    private static string MakeSkillMsg()
    {
        var place = string.Empty;

        if (_memoryData == null)
        {
            return string.Empty;
        }

        foreach (var skillData in _memoryData.skillDatas)
        {
            UnityEngine.Debug.Log(" skillData.SkillUpCharaKind " + skillData.SkillUpCharaKind + " skillData.SkillIndex" + skillData.SkillIndex);

            var skillInstance = SkillStatusFixingManager.getInstance().getSkillData(skillData.SkillUpCharaKind).GetSkillData(skillData.SkillIndex);

            var charaName = MakeCharacterNameMsg((int)skillData.SkillUpCharaKind);

            var skillName = skillInstance.Name;

            if (skillData.IsSkillAwakening)
            {
                // The awakening level is read from SaveLoad when the message is built, not when
                // the event was recorded.
                int levelNow = SaveLoad.GetSkillAwakening((int)skillData.SkillUpCharaKind, skillData.SkillIndex);

                place += charaName + "の" + skillName + "の覚醒Lvが" + levelNow + "になった!\n";
            }
            else if (skillData.IsLearning)
            {
                place += charaName + "は" + skillName + "をおぼえた！\n";
            }
        }

        return place;
    }

    /// <summary>
    /// Snapshot container; the arrays hold seven per-character slots, matching the loops that fill
    /// and read them.
    /// </summary>
    public class MemoryDatas
    {
        public float[] MemoryPower = new float[7];


        public float[] MemoryHP = new float[7];


        public int[] MemoryAddDamage = new int[7];


        public float MemoryAllPower;


        public float MemoryAllHP;


        public int MemoryAllAddDamage;


        public List<SkillDatas> skillDatas;

        /// <summary>
        /// One skill event: the character, the skill index, and whether it was an awakening or a
        /// new learn.
        /// </summary>
        public class SkillDatas
        {
            public SkillStatusFixingManager.CHARA_KIND SkillUpCharaKind;


            public int SkillIndex;


            public bool IsSkillAwakening;


            public bool IsLearning;

            public SkillDatas(SkillStatusFixingManager.CHARA_KIND kind, int index, bool awakening, bool learning)
            {
                this.SkillUpCharaKind = kind;
                this.SkillIndex = index;
                this.IsSkillAwakening = awakening;
                this.IsLearning = learning;
            }
        }
    }
}
