/*
 * Holds only the STORY_PROGRESS enum, whose values count up from 1 at OPENING_END; the class has
 * no state.
 */
using UnityEngine;

public class SaveStoryTool
{
	public enum STORY_PROGRESS{
		OPENING_END = 1,
		FIRST_PARTY_SETTING,
        PARTY_SETTING_NEXT,
		SLIME_KING_END_CHECK,
		GOLEM_END_CHECK,
        KUZIRA_END_CHECK,
		MUKURO_END_CHECK,
		MAOU_END_CHECK,	
        DRAGON_END_CHECK,
		ALL_BOSS_END,
	}
	public SaveStoryTool()
	{
	}

}
