/*
 * Moves the party across the town route graph. Callers set the static First_Point_Type, and
 * SettingFirstMap uses it to pick the start point, place every character on it and queue the first
 * step. MoveTargetTownRoute keeps startWayObj and targetWayObj as shared state: it refreshes the
 * start from the leader's heading, then either enters a building or stops everyone and gives each
 * character the same waypoint list from RouteManager. The party is read from
 * PlayerManager.GetInstance, so that manager must exist. The static instance here is set in Start.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// プレイヤーマネージャー
/// プレイヤー全体を管理する
/// 必要な情報は得るという感じかな
/// </summary>
public class PlayerManagerMap : MonoBehaviour
{
    //最初の配置情報
    public enum FIRST_POINT_TYPE : int
    {
        TITLE,
        TOWN,
        AZITO,
        BATTLE
    }



    //マップ上でタップした地点
    private RouteObj startWayObj;
    //向かう先
    private RouteObj targetWayObj;

    //切り替えて移動を制限する
    private bool movementRestriction = false;


    //自分
    private static PlayerManagerMap main = null;

    /// <summary>
    /// Static, so a value set before this scene loads is still there when SettingFirstMap reads it.
    /// </summary>
    public static FIRST_POINT_TYPE First_Point_Type;

    private void Start()
    {
        main = this;
    }

    //最初の配置を指定
    public void SettingFirstMap()
    {
        // wayObj is where the characters are placed, and wayObjblank is the first target they head
        // toward. AZITO uses PointCamp for all three values.
        RouteObj wayObj=null;
        RouteObj wayObjblank = null;
        ///最初の配置
        switch (First_Point_Type)
        {
            //タイトル画面へ
            case FIRST_POINT_TYPE.TITLE:
                startWayObj = RouteManager.GetInstance().GetRouteObj(RouteManager.TownRouteNames.PointTitle.ToString());
                wayObj = RouteManager.GetInstance().GetRouteObj(RouteManager.TownRouteNames.PointTitle.ToString());
                wayObjblank = RouteManager.GetInstance().GetRouteObj(RouteManager.TownRouteNames.PointFirst.ToString());
                break;
            //街へ
            case FIRST_POINT_TYPE.TOWN:
            case FIRST_POINT_TYPE.BATTLE:
                startWayObj = RouteManager.GetInstance().GetRouteObj(RouteManager.TownRouteNames.PointFirst.ToString());
                wayObj = RouteManager.GetInstance().GetRouteObj(RouteManager.TownRouteNames.PointFirst.ToString());
                wayObjblank = RouteManager.GetInstance().GetRouteObj(RouteManager.TownRouteNames.WayShop.ToString());
                break;
            //アジトへ
            case FIRST_POINT_TYPE.AZITO:
                startWayObj = RouteManager.GetInstance().GetRouteObj(RouteManager.TownRouteNames.PointCamp.ToString());
                wayObj = RouteManager.GetInstance().GetRouteObj(RouteManager.TownRouteNames.PointCamp.ToString());
                wayObjblank = RouteManager.GetInstance().GetRouteObj(RouteManager.TownRouteNames.PointCamp.ToString());

                break;
            // An undefined value leaves wayObj and wayObjblank null, and both nulls are then
            // passed on below.
            default:
                break;
        }

        //初期地点を生成
        CharaBase[] charas = PlayerManager.GetInstance().getPlayers();
        for (int roop = 0; roop < charas.Length; roop++)
        {
            if (charas[roop] == null)
                continue;
                charas[roop].MapSetting(wayObj);
        }

        //一歩先を設けておく
        MoveTargetTownRoute(wayObjblank, true);
    }

    //画面の状態で移動モードを切り替える
    //キャラクタ情報を渡す
    public void OnMapMode()
    {
        //忍者の位置から制御していく
        CharaBase[] charas = PlayerManager.GetInstance().getPlayers();
        for (int roop = 0; roop < charas.Length; roop++)
        {
            if (charas[roop] == null)
                continue;

            charas[roop].getMapMove().OnMapMove();
        }
    }

    //背景を押したなら
    //戦闘中
    public void OffMapMode()
    {
        //忍者の位置から制御していく
        CharaBase[] charas = PlayerManager.GetInstance().getPlayers();
        for (int roop = 0; roop < charas.Length; roop++)
        {
            if (charas[roop] == null)
                continue;

            charas[roop].getMapMove().OffMapMove();
        }

        //歩みを止める
        StopMapMove();
    }

    public void OnEventStop()
    {
        //忍者の位置から制御していく
        CharaBase[] charas = PlayerManager.GetInstance().getPlayers();
        for (int roop = 0; roop < charas.Length; roop++)
        {
            if (charas[roop] == null)
                continue;

            charas[roop].getMapMove().OnEventStop();
        }
    }

    public void OffEventStop()
    {
        //忍者の位置から制御していく
        CharaBase[] charas = PlayerManager.GetInstance().getPlayers();
        for (int roop = 0; roop < charas.Length; roop++)
        {
            if (charas[roop] == null)
                continue;

            charas[roop].getMapMove().OffEventStop();
        }
    }


    //建物に向かって移動
    public void MoveTargetTownRoute(RouteObj wayObj, bool notUpdate = false)
    {

        //ルート解析する前に今いる場所の親ルートを代入しておく
        if (!notUpdate)
        {
            UpdateMoveStartRoute();
        }

        CharaBase[] charas = PlayerManager.GetInstance().getPlayers();

        //同じ目的地なら
        if (targetWayObj != null && wayObj.name == targetWayObj.name)
        {
            //ルートの場合はスルーする
            if (targetWayObj.displayType == UI_HOME.ACTION_KIND_MAPROUTE.None)
                return;
            //建物に触れていたら入る
            if (RouteManager.GetInstance().getNearWayObj(charas[0].transform.localPosition).name == targetWayObj.name)
            {
                ActionInBuildings();
                return;
            }
            return;
        }

        // The target is stored first. Everyone is stopped, and then the path from startWayObj to
        // the target is computed and sent to each character.
        targetWayObj = wayObj;

        //一旦止める
        StopMapMove();

        //タップ地点に行けるように設定する
        SetWayTargets(RouteManager.GetInstance().SetUpWayAndReturn(targetWayObj, getStartWayPoint()));
    }

    //街の建物に入っていく
    void ActionInBuildings()
    {
        //一旦止める
        StopMapMove();

        foreach (CharaBase chara in PlayerManager.GetInstance().getPlayers())
        {
            if (chara == null)
                continue;
            chara.getMapMove().ActionInBuilding();
        }
    }


    //移動先を指定
    void SetWayTargets(List<GameObject> wayPoints)
    {
        foreach (CharaBase chara in PlayerManager.GetInstance().getPlayers())
        {
            if (chara == null)
                continue;
            chara.getMapMove().SetMoveWayTarge(wayPoints);
        }
    }


    //全キャラクターの動きを停止させる
    void StopMapMove()
    {
        CharaBase[] charas = PlayerManager.GetInstance().getPlayers();
        for (int roop = 0; roop < charas.Length; roop++)
        {
            if (charas[roop] == null)
                continue;

            charas[roop].getMapMove().stopWayMove();
        }
    }

    //自分自身
    public static PlayerManagerMap GetInstance()
    {
        return main;
    }

    //スタート地点から得る
    public RouteObj getStartWayPoint()
    {
        return startWayObj;
    }

    //向かう予定地から得る
    public RouteObj getTargetWayObj()
    {
        return targetWayObj;
    }



    //移動の起点を更新する
    public void UpdateMoveStartRoute()
    {
        // The leader is slot 0. If that slot is empty, or the leader has no current waypoint,
        // startWayObj stays as it was.
        CharaBase charaBase = PlayerManager.GetInstance().getPlayers()[0];

        if (charaBase == null) return;

        GameObject nearGameObj = charaBase.getMapMove().GetNowTargetWay();

        //ある程度近ければ
        if (nearGameObj != null)
        {

            Vector3 position = charaBase.getMapMove().GetNowTargetWay().transform.localPosition; //今向いているルートを取得する
            //現在の場所を子に当たるルートに設定して
            //再度対象のターゲットを検索し直す
            startWayObj = RouteManager.GetInstance().getNearWayObj(position); //起点として設定する
        }
    }


    //キャラクターの状態が建物になだれ込んだかどうか
    public bool CheckAllBuilding_Erase()
    {
        // Returns true only when every non-null character reports BUILDING_ERASE, and also when
        // there are no characters at all.
        CharaBase[] charaBases = PlayerManager.GetInstance().getPlayers();
        for (int roop = 0; roop < charaBases.Length; roop++)
        {
            if (charaBases[roop] == null)
                continue;
            if (charaBases[roop].getMapMove().GetTownRouteStatus() != CharaBase_ActionTownRoute.TOWN_ROUTE_STATUS.BUILDING_ERASE)
            {
                return false;
            }
        }
        return true;
    }

    //行動を制限する
    public void SwitchingMovementRestriction(bool flag)
    {
        movementRestriction = flag;
    }
}
