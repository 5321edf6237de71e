/*
 * Loads the seven character prefabs by name from Resources, attaches each under this object and
 * keeps their animeBase components in CharaAnimeList. The list order matches the names array, and
 * so the character kind index. Each bone's animation child is scaled up five times and moved to
 * layer 11. CharaBase is disabled so the gameplay logic does not run on these display copies.
 */
using System.Collections.Generic;
using UnityEngine;
using SmoothMoves;

/// <summary>
/// パーティ選択用に表示するキャラクターの
/// ボーンをキャラ選択ボタンの位置に表示する
/// タッチしたりしない。見た目だけ
/// </summary>
public class UICharacterAnimationMaker : MonoBehaviour
{
    public List<animeBase> CharaAnimeList
    {
        get;
        private set;
    }

    /// <summary>
    /// キャラクターのボーンを生成する
    /// </summary>
    public void CharacterFirstSetting()
    {
        CharaAnimeList = new List<animeBase>();

        string[] CharaNames = { "CHARA_BRAVER", "CHARA_MAHOU", "CHARA_SENSHI",
                                  "CHARA_BUDOUKA", "CHARA_SAMURAI", "CHARA_HIME","CHARA_PICHAN" };

        for (int a = 0; a < CharaNames.Length; a++)
        {
            Object charaFile = Resources.Load("Character/" + CharaNames[a]);

            var obj = Instantiate(charaFile) as GameObject;

            animeBase bone=obj.GetComponent<animeBase>();

            bone.transform.parent = this.transform;
            bone.transform.localScale = new Vector3(1, 1, 1);

            Transform boneAnimeTr = bone.transform.Find("Bone Animation");
            boneAnimeTr.gameObject.transform.localScale = new Vector3(5, 5, 5);

            // GameObject.layer changes only this object, not its children.
            boneAnimeTr.gameObject.layer = 11;

            //CharaBaseは無効にしておく
            CharaBase charaBase = bone.gameObject.GetComponent<CharaBase>();
            charaBase.enabled = false;

            CharaAnimeList.Add(bone);
        }
    }
}
