/*
 * Open and close animation choices; only OPEN_R_L has motion in UIBase.OpenMove.
 */
using UnityEngine;

public class UIEnumSub : MonoBehaviour
{
    public enum UI_OPEN_MOVE
    {
        OPEN_NORMAL,
        OPEN_L_R,
        OPEN_R_L,
    }

    public enum UI_CLOSE_MOVE
    {
        CLOSE_NORMAL,
        CLOSE_L_R,
        CLOSE_R_L,
    }
}
