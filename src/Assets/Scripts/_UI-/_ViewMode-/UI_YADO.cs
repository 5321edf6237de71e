/*
 * Base screen that links to the character, skill-learning, party and item screens and hosts a
 * commentary window. OnStart runs once: it creates the commentary window with an intro text and
 * wires the help, navigation and close buttons. OpenMove runs on each opening, placing the current
 * party's characters and refreshing the notice icons. The two Setting…Story methods lock the
 * screen down to a single forward button plus back.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_YADO : UIBase
{

	public static 	UI_YADO main;
	[SerializeField]
	UIButton CloseButton;
	
	CommentaryWindow commentaryWindow;

	[SerializeField]
	UIButton PowerUpButton;
	[SerializeField]
	UIButton SkillGetButton;
	[SerializeField]
	UIButton PartyButton;
	[SerializeField]
	UIButton ItemButton;

	[SerializeField]
	List<UIButton> HelpButtons;

	[SerializeField]
	UICharacterAnimationMaker _uiCharacterAnimationMaker;

	[SerializeField]
	GameObject _powerupOkIcon;
	[SerializeField]
	GameObject _skillGetOkIcon;
	[SerializeField]
	GameObject _itemNewIcon;

	public override void OnStart(UIManager manager)
	{
		base.OnStart (manager);
		//キャラクター読み込みと配置
		_uiCharacterAnimationMaker.CharacterFirstSetting();

		commentaryWindow = manager.CreateCommentaryWindow(this.gameObject);
		commentaryWindow.SettingCommentary("編成・強化","ここはゆうしゃたちの前線拠点！\nケチな王様のせいで設備はしょぼいけど、\nパーティ編成・キャラのスキル強化\n「どうぐ」の確認とかができるよ！");
		commentaryWindow.SettingCharaAnime("Home_Azito");

		// randomText and randomTitle are parallel arrays of ten entries each, and one random index
		// picks a matching title and text.
		string[] randomText = {
			"スキルを強化すればどんどん強くなるよ。おかね(G)は強化でしか使わないからガンガン強化しとこう。飯代はタダだしね",
			"スキルの最大LvはキャラクターのLv\nに比例して増えるよ",
			"まずは全部のスキルを覚えよう。[0909ff]育成クエスト[-]に行ったり[0909ff]スキル書[-]を使うといいね",
			"同じスキルを手に入れるとスキルが覚醒するよ。覚醒するとスキルLvに比例して攻撃力アップ。それと覚醒スキルが発動するようになるよ",
			"[0909ff]" + TreasureBoxDataBase.ITEM_SPECIAL_NAME + "[-]を集めると戦いの手助けになる\n[0909ff]" + TreasureBoxDataBase.ITEM_SPECIAL_NAME + "はもってるだけで効果があるよ",
			"同じ" + TreasureBoxDataBase.ITEM_SPECIAL_NAME + "を集めると\n" + TreasureBoxDataBase.ITEM_SPECIAL_NAME + "のLvがアップするね。２割くらいは上がるかな。新しい「どうぐ」を手に入れた方が効果が大きいね",
			"キャラクターは戦ってEXPを手に入れるとLvアップするよ。EXPは与えたダメージで増えるよ",
			"スキル書があれば[0909ff]「スキル習得」[-]スキルを覚えれる。すでに覚えてる場合は覚醒率が上がるよ",
			"この国は大して産業もないし観光名所もなかったけど魔物が出てきたおかげでいい感じにエキサイティングしてるね！わたしもこづかい稼ぎに魔物を倒したりしてるよ",
			"前線拠点ができて半年経つけど未だに[0909ff]スライムキング[-]を倒せたゆうしゃはほとんどいないね。まぁ魔物騒ぎが終わらない限りこっちとしては商売になるからいいけどね"
		};

		string[] randomTitle = {
			"スキル強化について",
			"スキルの最大Lvについて",
			"スキル習得のすすめ",
			"スキル覚醒について",
			"どうぐで戦闘力強化",
			"どうぐのLvアップ",
			"Lvアップについて",
			"スキル書について",
			"魔物も案外ありがたい",
			"最強の魔物スライムキング"
		};

		for (int i=0;i<HelpButtons.Count;++i) {
			UIButton helpButton = HelpButtons[i];
			// The loop index is stored in the button's name and parsed back inside the click
			// handler to choose the help text. An index above 3 leaves the title and message
			// empty.
			helpButton.name = string.Empty + i;
			helpButton.onClick.Clear();
			helpButton.onClick.Add(new EventDelegate(delegate() {
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select);

				string msg = string.Empty;
				string title = string.Empty;
				DialogBase.SCREEN_SIZE screensize = DialogBase.SCREEN_SIZE.S;

				switch (int.Parse(helpButton.name)) {
				case 0:
					title = "スキル強化";
					msg = "お金を使ってスキルを強化できるよ。\nスキルを強化すると戦闘力アップ！\nスキルの威力の確認とかもできるよ";
					break;
				case 1:
					title = "スキル習得";
					msg = "スキル書を使ってキャラクターに\nスキルを覚えさせるよ。\nスキルを覚えないと話にならないから\nスキル書があるならすぐ覚えさせたほうがいいね。\nすでに覚えたスキルに使うと覚醒させれるよ";
					break;
				case 2:
					title = "パーティ変更";
					msg = "パーティメンバーを変更できるよ。\n気に入った組み合わせを見つけるといいね";
					break;
				case 3:
					title = "どうぐ閲覧";
					msg = "手に入れた「どうぐ」を見れるよ。\nどうぐをコレクションしていくと攻撃力やHPがあがるよ。\nどうぐはガチャとかクエストクリアでもらえるよ";
					break;
				}
				DialogBase dialog = DialogManager.GetInstance().createDialog(this.gameObject,title,msg,DialogBase.DIALOG_TYPE.OK,screensize);
				// The character animations are hidden while the dialog is open and shown again
				// from its OnClose callback.
				_uiCharacterAnimationMaker.gameObject.SetActive(false);
				dialog.OnClose += () => {
					_uiCharacterAnimationMaker.gameObject.SetActive(true);
				};
			}));
		}

		// A touch on the finished text and the window's ten-second timeout both draw a new random
		// pair, so the window keeps cycling tips.
		commentaryWindow.OnTouchEvent += () => {

			int num = UnityEngine.Random.Range(0,randomText.Length);
			commentaryWindow.SettingCommentary(randomTitle[num],randomText[num]);
		};
		commentaryWindow.OnTimeEvent += () => {
			int num = UnityEngine.Random.Range(0,randomText.Length);
			commentaryWindow.SettingCommentary(randomTitle[num],randomText[num]);
		};
		main = this;
		this.type = UIEnum.UI_TYPE.UI_YADO;
		CloseButton.onClick.Clear();
		CloseButton.onClick.Add(new EventDelegate(delegate() {
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
			Close();
		}));
		PowerUpButton.onClick.Clear();
		PowerUpButton.onClick.Add(new EventDelegate(delegate() {
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
			// Each navigation button opens its target screen and then closes this one.
			UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_CHARA);
			Close();
		}));
		SkillGetButton.onClick.Clear();
		SkillGetButton.onClick.Add(new EventDelegate(delegate() {
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
			UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_SKILL_LEARNING);
			Close();
		}));
		PartyButton.onClick.Clear();
		PartyButton.onClick.Add(new EventDelegate(delegate() {
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
			UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_PARTY_SELECT);
			Close();
		}));

		//特殊アイテムボタン
		ItemButton.onClick.Clear();
		ItemButton.onClick.Add(new EventDelegate(delegate() {
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
			UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_SPECIAL_ITEM);
			Close();
		}));
	}



	public override void OpenMove()
	{
		base.OpenMove();
		CloseButton.gameObject.SetActive(true);
		PowerUpButton.enabled = true;
		SkillGetButton.enabled = true;
		PartyButton.enabled = true;
		ItemButton.enabled = true;
		BackButton.enabled = true;

		// Every character animation is hidden first, so only the current party members end up
		// visible.
		for(int i =0; i<_uiCharacterAnimationMaker.CharaAnimeList.Count; i++){
			_uiCharacterAnimationMaker.CharaAnimeList[i].gameObject.SetActive(false);
		}

		for (int i =0; i<SaveLoad.MAX_PARTY_NUM; i++){
			// Party slots hold character IDs that index CharaAnimeList directly.
			var obj = _uiCharacterAnimationMaker.CharaAnimeList[SaveLoad.Get_Party_List(i)].gameObject;
			obj.SetActive (true);
			// Slot i sits at x = -800 + 800·i and y = 300, each jittered by an integer from -30 to
			// 29. Slot 0 lands near -800 and slot 1 near 0.
			obj.transform.localPosition =  new Vector3 ((-800) + i*800 + Random.Range(-30,30), 300 + Random.Range(-30,30), 0);
			// Random.Range(0, 2) returns 0 or 1, so each character faces either way with even odds
			// by flipping its x scale.
			if (Random.Range(0,2) == 0) {
				obj.transform.localScale = new Vector3(1,1,1);
			} else {
				obj.transform.localScale = new Vector3(-1,1,1);
			}
		}

		UpdateOkIcon();
	}
	private void UpdateOkIcon()
	{
		if (SaveLoad.IsOkCharaLevelUp ()) {
			_powerupOkIcon.gameObject.SetActive (true);
		} else {
			_powerupOkIcon.gameObject.SetActive (false);
		}

		if (SaveLoad.MaterialData.IsHaveSkillBock ()) {
			_skillGetOkIcon.gameObject.SetActive (true);
		} else {
			_skillGetOkIcon.gameObject.SetActive (false);
		}

		// The new-item icon is always hidden here, whatever the save data holds.
		_itemNewIcon.gameObject.SetActive (false);
	}

	public void SettingSkillGetStory ()
	{
		// Hides the close button and leaves only the skill-learning button and the back button
		// enabled.
		CloseButton.gameObject.SetActive(false);
		PowerUpButton.enabled = false;
		SkillGetButton.enabled = true;
		PartyButton.enabled = false;
		ItemButton.enabled = false;
		BackButton.enabled = true;
	}
	public void SettingSkillPowerUpStory ()
	{
		// Same lockdown as the skill-learning setup, but the power-up button is the only forward
		// choice.
		CloseButton.gameObject.SetActive(false);
		PowerUpButton.enabled = true;
		SkillGetButton.enabled = false;
		PartyButton.enabled = false;
		ItemButton.enabled = false;
		BackButton.enabled = true;
	}
}
