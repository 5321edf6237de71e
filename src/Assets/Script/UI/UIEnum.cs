/*
 * Holds the enums for UI screens. Each UI_TYPE name doubles as a prefab path under Resources/UI
 * and as the prefab name UIManager matches against.
 */
using UnityEngine;

public class UIEnum : MonoBehaviour
{
    public enum MenuScene
    {
        MAIN_MENU = 0,
    }

    public enum UI_TYPE
    {
        UI_BATTLE,
        UI_CHARA,
        UI_BOSS_MSG,
        UI_GAMEOVER,
        UI_HOME,
        UI_ITEM_RESULT,
        UI_ITEM_RESULT_GACHA,
        UI_SKILL_LEARNING,
        UI_STAGE_SEL,
        UI_PRIVATE_HOME,
        UI_CASTLE_GACHA,
        UI_YADO,
        UI_PARTY_SELECT,
        UI_SPECIAL_ITEM,
        UI_EXP_RESULT,
        UI_HELP,
        UI_STORY,
        UI_TOP_STAGE_SEL,
        UI_TOP_SHOP_SEL,
        UI_TOP_GACHA_SEL,
        UI_AUTO_RESULT_GAGE,
        UI_RANK,
        UI_SETTING,
        UI_NEW_TITLE,
        /// <summary>
        /// Not a screen. UIManager sizes its prefab array with it, and UI_Clear takes it as its
        /// default argument.
        /// </summary>
        Num,
    }
}
