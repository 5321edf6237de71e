using UnityEngine;

//===============================================================
/// <summary>
/// キャラクターを写すカメラ
/// </summary>
//===============================================================
public class RenderCameraManager : MonoBehaviour
{
}
