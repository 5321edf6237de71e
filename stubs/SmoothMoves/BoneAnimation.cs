// Stand-in for SmoothMoves' bone animation: it remembers the animation the game plays.
using UnityEngine;

namespace SmoothMoves
{
	public class BoneAnimation : MonoBehaviour
	{
		[SerializeField]
		string playing = "";

		public bool Play(string animationName)
		{
			playing = animationName;
			return true;
		}
	}
}
