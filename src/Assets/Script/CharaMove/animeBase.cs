/*
 * Wraps the character's bone animation: ChangeAnimeation plays the clip named after the AnimeType
 * value (dash plays "dash"), and setColor tints the mesh.
 */
using UnityEngine;

//===============================================================
/// <summary>
/// キャラクターのボーンアニメーション (子の "Bone Animation")
/// </summary>
//===============================================================
public class animeBase : MonoBehaviour
{
	public enum AnimeType
	{
		wait,
		walk,
		dash,
		victory,
		victory_loop,
	}

	[SerializeField]
	SmoothMoves.BoneAnimation boneAnimation;

	public void ChangeAnimeation(AnimeType type, bool a, bool b, bool c)
	{
		boneAnimation.Play(type.ToString());
	}

	public void setColor(float r, float g, float b, float a)
	{
		boneAnimation.SetMeshColor(new Color(r, g, b, a));
	}
}
