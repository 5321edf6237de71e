/*
 * Holds the party array and one prefab per character kind. Awake calls the virtual startSetting,
 * so a subclass's setup also runs at Awake. startSetting loads the prefab named after each
 * CHARA_KIND from Resources/Character/, so PlayerOriginals[kind] matches the enum value, which
 * PlayerManager.playerStatusLoad relies on when it instantiates.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// PlayerManagerの基底クラス
///
/// </summary>

/// <summary>
/// プレイヤーマネージャー
/// プレイヤー全体を管理する
/// 必要な情報は得るという感じかな
/// </summary>
public class PlayerManagerBase : MonoBehaviour
{
    /// <summary>プレイヤー </summary>
    [HideInInspector]
    [SerializeField]
    public CharaBase[] Players;
    [HideInInspector]
    [SerializeField]
    public List<CharaBase> PlayerOriginals;

    /// <summary>
    ///　キャラクタを作る前に読み込み用意させておく
    /// </summary>
    private void Awake()
    {
        startSetting();
    }

    /// <summary>
    /// アップデートループ
    /// </summary>
    private void Update()
    {
    }

    /// <summary>
    /// はじめ読み込みのみ
    /// </summary>
    virtual public void startSetting()
    {
        Players = new CharaBase[SaveLoad.MAX_PARTY_NUM];

        //プレイヤー
        PlayerOriginals = new List<CharaBase>();

        for (int pageRoop = 0; pageRoop < (int)SkillStatusFixingManager.CHARA_KIND.CHARA_MAX; pageRoop++)
        {

            SkillStatusFixingManager.CHARA_KIND chara_kind = (SkillStatusFixingManager.CHARA_KIND)pageRoop;

            // If a prefab is missing, the "as" cast gives null and the following GetComponent call
            // throws, stopping the load for all later kinds.
            GameObject prefab = Resources.Load("Character/" + chara_kind.ToString()) as GameObject;
            PlayerOriginals.Add(prefab.GetComponent<CharaBase>());
            
        }
    }
}
