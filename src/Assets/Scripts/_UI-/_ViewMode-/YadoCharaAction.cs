/*
 * Lets the player tap one of three party characters on the base screen to play a random animation.
 * Each button passes its slot, 0 to 2, to SelectAction, which maps the slot to a character ID and
 * plays one of four animations.
 */
using UnityEngine;


public class YadoCharaAction : MonoBehaviour
{

	[SerializeField]
	UICharacterAnimationMaker _uiCharacterAnimationMaker;

	[SerializeField]
	UIButton charaButton1;
	[SerializeField]
	UIButton charaButton2;
	[SerializeField]
	UIButton charaButton3;

	void Start ()
	{
		charaButton1.onClick.Clear();
		charaButton1.onClick.Add(new EventDelegate(delegate() {
			SelectAction(0);
		}));
		charaButton2.onClick.Clear();
		charaButton2.onClick.Add(new EventDelegate(delegate() {
			SelectAction(1);
		}));
		charaButton3.onClick.Clear();
		charaButton3.onClick.Add(new EventDelegate(delegate() {
			SelectAction(2);
		}));
	}
	
	void SelectAction(int index) {

		SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
		// The int overload excludes 4, so rand is 0 to 3 and every value has a case below. Each
		// case passes the same three false flags.
		int rand = UnityEngine.Random.Range(0,4);
		int CharaID = SaveLoad.Get_Party_List(index);
		switch (rand) {
		case 0:
			_uiCharacterAnimationMaker.CharaAnimeList[CharaID].ChangeAnimeation(animeBase.AnimeType.wait, false, false, false); 
			break;
		case 1:
			_uiCharacterAnimationMaker.CharaAnimeList[CharaID].ChangeAnimeation(animeBase.AnimeType.victory, false, false, false); 
			break;
		case 2:
			_uiCharacterAnimationMaker.CharaAnimeList[CharaID].ChangeAnimeation(animeBase.AnimeType.victory_loop, false, false, false); 
			break;
		case 3:
			_uiCharacterAnimationMaker.CharaAnimeList[CharaID].ChangeAnimeation(animeBase.AnimeType.walk, false, false, false); 
			break;
		}
	}
}
