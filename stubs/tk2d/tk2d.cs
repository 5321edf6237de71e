// Stand-in for 2D Toolkit (tk2d): sprites and sprite animators hold the sprite and clip names the game sets.
using UnityEngine;

public class tk2dSprite : Behaviour
{
	[SerializeField]
	string spriteName = "";
	[SerializeField]
	Color spriteColor = Color.white;

	public Color color
	{
		get { return spriteColor; }
		set { spriteColor = value; }
	}

	public bool SetSprite(string name)
	{
		spriteName = name;
		return true;
	}
}

public class tk2dSpriteAnimationClip
{
}

public class tk2dSpriteAnimator : Behaviour
{
	[SerializeField]
	string clipName = "";

	public void Play()
	{
	}

	public void Play(string name)
	{
		clipName = name;
	}
}
