// Stand-in for SmoothMoves' bone animation: it remembers the animation the game plays and the mesh colour.
using UnityEngine;

namespace SmoothMoves
{
	public class BoneAnimation : MonoBehaviour
	{
		[SerializeField]
		string playing = "";
		[SerializeField]
		Color meshColor = Color.white;

		public bool Play(string animationName)
		{
			playing = animationName;
			return true;
		}

		public void SetMeshColor(Color color)
		{
			meshColor = color;
		}
	}
}
