// SKELETON: 中身は各 issue で書く
using UnityEngine;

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

	public void ChangeAnimeation(AnimeType type, bool a, bool b, bool c) { throw new System.NotImplementedException(); }
	public void setColor(float r, float g, float b, float a) { throw new System.NotImplementedException(); }
}
