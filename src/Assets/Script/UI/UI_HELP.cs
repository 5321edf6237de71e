/*
 * Builds the help screen from a fixed list of HelpData entries: a commentary window with a
 * character, and a scrolling list of rows. Heading entries become plain title rows, and every
 * other entry becomes a button that writes its message into the commentary window. OnStart does
 * all of the setup. It sets the static main and the UI type, and wires the close button to return
 * to the settings screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_HELP : UIBase {

	/// <summary>
	/// Assigned in OnStart, so it stays unset until this screen has been started.
	/// </summary>
	public static UI_HELP main;

	[SerializeField]
	UIButton CloseButton;

	CommentaryWindow commentaryWindow;

	[SerializeField]
	UIScrollView helpScrollView;

	[SerializeField]
	ViewLabels helpButtonOriginal;

	[SerializeField]
	ViewLabels titleOriginal;

	// ヘルプデータリスト
	List<HelpData> _helpDataList;

	public override void OnStart(UIManager manager)
	{
		base.OnStart(manager);
		commentaryWindow = manager.CreateCommentaryWindow(this.gameObject);
		commentaryWindow.SettingCommentary("ヘルプ","「ゆうしゃVSドラゴン」の世界へようこそ!\nここではわからないことをタダで答えてあげるよ\nありがたくおもってほしいものだ");
		// NGUI draws panels with a higher depth on top, so depth 300 keeps the commentary window
		// above panels with a lower depth.
		commentaryWindow.GetComponent<UIPanel>().depth = 300;
		commentaryWindow.SettingCharaAnime("Home_Help");
		commentaryWindow.EraseTolkButton();

		_helpDataList = new List<HelpData>();
		// A true third argument marks a heading: it gets the title template and no button, so its
		// message is left empty.
		_helpDataList.Add(new HelpData("バトル関連","",true));
		_helpDataList.Add(new HelpData("敵選択","敵をタップするとその敵を攻撃するよ\n覚えているスキルを勝手に使ってくれるよ"));
		_helpDataList.Add(new HelpData("奥義","奥義ゲージがマックスになると奥義が発動できる！下にある奥義ボタンをタップ！戦況がひっくり返る！"));
		_helpDataList.Add(new HelpData("バトル勝敗","敵のボスを倒すとクリアーだよ\nバトル中は時間でHPが減っていく他敵に攻撃されることで減るよ。HPが0になると負けだよ\n最大HPは「どうぐ」やLv上げで増える"));
		_helpDataList.Add(new HelpData("「大型ボス」攻略","大型ボスはHPが部位ごとに分かれている\n弱点があるからそこをねらうのだ\n弱点にヒットすると5倍のダメージを与えるよ"));
		_helpDataList.Add(new HelpData("クエスト関連","",true));
		// Quest names come from StageDataBase.StageLankText. The order of this list, not the index
		// used, decides the order on screen, which is why index 2 appears after index 3.
		_helpDataList.Add(new HelpData(StageDataBase.StageLankText[0] + "クエスト","いつでも好きなときには入れるクエストだよ\n「どうぐ」をドロップするのとクリアすることで色んなクエストが解放されるのが特徴だ。"));
		_helpDataList.Add(new HelpData(StageDataBase.StageLankText[1] + "クエスト","挑戦回数が限られるけどキャラ育成効率は一番！強くなりたいなら育成クエストにいこう！\n"));
		_helpDataList.Add(new HelpData(StageDataBase.StageLankText[1] + "クエストシャッフル","プレイできる育成ステージがなくなったら\nシャッフルボタンで他の育成ステージと入れ替えれるよ\n30分に一回シャッフルできるよ"));
		_helpDataList.Add(new HelpData(StageDataBase.StageLankText[3] + "クエスト","負けても何回でも挑戦できるボスと戦えるよ\nボスに勝つとクエストの種類が増えるよ\nラスボスはドラモスだ！"));
		_helpDataList.Add(new HelpData(StageDataBase.StageLankText[2] + "クエスト","前に倒したボスがお礼参りに来るよ\nノーマルクエストや育成クエストをプレイすると\n時々発生するよ。レアな「どうぐ」を落とすよ"));
		_helpDataList.Add(new HelpData("クエストLvリセット","各クエストにクリアするたびにLvが上がってしまう。\nクリアできなくなって来たら一度Lvリセットしよう。1日5回リセットできるほかオーブでのリセットもできるよ。"));
		// The [ff0000] ... [-] pair is NGUI colour markup that renders the enclosed text in red.
		_helpDataList.Add(new HelpData("クエストLvメリット","クエストのLvが上がっても[ff0000]ドロップ確率は変わらない[-]。敵のHPが増えるので経験値稼ぎとしては敵のLvが多いほうがはかどるね。"));
		_helpDataList.Add(new HelpData("スピードクリア",StageDataBase.StageLankText[1] + "、ノーマルクエストではHPが3分の2以上残ってる状態でクリアすると報酬が3倍になるよ！敵のLvも3倍上がるけどね\n余裕があったら狙っていこう"));
		_helpDataList.Add(new HelpData(StageDataBase.StageLankText[1] + "クエストの詳細","",true));
		_helpDataList.Add(new HelpData("経験値クエスト","経験値が大量にもらえるクエスト。クエストLvが上がればさらにもらえる経験値が増えるので余裕があるならLvリセットしないでプレイするのがおすすめ"));
		_helpDataList.Add(new HelpData("キャラクエスト","対応したキャラのスキルがもらえるクエスト。スキルを覚えれば戦闘力かなりアップ！すでに覚えているスキルを獲得したら覚醒してさらに強くなる！"));
		_helpDataList.Add(new HelpData("スキル書クエスト","スキル習得で使うスキル書がもらえるクエスト。スキルをどんどん覚醒させよう"));
		_helpDataList.Add(new HelpData("お金クエスト","大量にお金がもらえるクエスト！お金はスキルLvを上げるのに大量に使うぞ！"));
		_helpDataList.Add(new HelpData("キャラの成長関連","",true));
		_helpDataList.Add(new HelpData("キャラLvアップ","クエストクリアすると与えたダメージ分の\n経験値がもらえる。一定までたまるとLvアップ！\nLvが上がると攻撃力、HPがアップ。一定Lvごとにスキル最大Lvもアップ"));
		_helpDataList.Add(new HelpData("「スキル強化」","編成>スキル強化 でお金を使いスキルLvを上げよう。スキルLvが上がるとそのキャラのすべてのスキルの火力がアップ！最大値はLv÷6+3"));
		_helpDataList.Add(new HelpData("「スキル習得」","編成>スキル習得 でスキルを習得しよう。スキル書を手に入れたらさっそく使う！まだスキルを習得してないキャラに優先的に使うといいよ"));
		_helpDataList.Add(new HelpData("「スキル覚醒」","クエストで手に入れたりスキル習得で習得したスキルがすでに覚えているものの場合覚醒率がアップ。100％になると覚醒するぞ！覚醒すると火力アップのほか特殊効果が一定確率が発生するぞ。"));
		_helpDataList.Add(new HelpData("民家でガチャ","「ガチャ」に行ってタダで引ける「民家ガチャ」を引こう。「どうぐ」をもらえるぞ。「どうぐ」は持ってるだけで攻撃力とかHPがアップするよ。民家ガチャは1時間に1回引けるからこまめに引こう！"));
		_helpDataList.Add(new HelpData("城でガチャ","「オーブ」を使って「城ガチャ」を引けるよ。運が良ければ伝説の専用武具をもらえるぞ！外れでもかなり能力値がアップするし、ダブったらその「どうぐ」のLvがアップするよ！"));
		_helpDataList.Add(new HelpData("どうぐコレクション","ノーマルクエストでもらえる「どうぐ」は一通りそろえよう。効果は少ないが塵も積もれば山となる！「リベンジクエスト」で落とすどうぐはさらに強力だけどドロップ率は低いぞ！"));
		_helpDataList.Add(new HelpData("どうぐLvの上昇値","どうぐLvが上がれば20%性能が上がるぞ"));
		_helpDataList.Add(new HelpData("覚醒スキル","",true));
		_helpDataList.Add(new HelpData("クリティカル","一定確率で与えるダメージ量が上昇するぞ\n覚醒レベルを上げればさらに上昇"));
		_helpDataList.Add(new HelpData("防御ダウン","一定確率で敵の受けるダメージを上昇させるぞ\n効果は蓄積していき、最大で2倍まで上昇させれる\n8秒で効果は切れるぞ"));
		_helpDataList.Add(new HelpData("攻撃ダウン","一定確率で敵の攻撃ダメージを減少させるぞ\n効果は蓄積していき、最大で1/2まで減少させれる\n10秒で効果は切れるぞ"));
		_helpDataList.Add(new HelpData("スタン","一定確率で敵の攻撃ゲージを停止させるぞ\n停止時間は覚醒レベルやスキルによって変わるぞ\n大体1秒前後かな！"));
		_helpDataList.Add(new HelpData("ボスの無効化","巨大ボスは覚醒スキル効果を\n一定確率で無効化するぞ"));


		main = this;
		type = UIEnum.UI_TYPE.UI_HELP;
		// Clearing removes any click handlers set on the prefab, so only this close action runs.
		CloseButton.onClick.Clear();
		CloseButton.onClick.Add(new EventDelegate(() =>
		{
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select,false,1f,0.8f);
			Close();
			UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_SETTING);
		}));

		for(int i = 0;i < _helpDataList.Count;i++)
		{
			ViewLabels buttonObj = null;
			if(_helpDataList[i].titleFlag){
				buttonObj = UnityEngine.Object.Instantiate(titleOriginal);
			}else{
				buttonObj = UnityEngine.Object.Instantiate(helpButtonOriginal);
			}
			buttonObj.transform.parent = helpScrollView.transform;
			// Each row, heading or button, takes a 165-unit step down from -45: row 0 sits at -45,
			// row 1 at -210, row 5 at -870.
			buttonObj.transform.localPosition = new Vector3(0f,-45f + i * (-165f),0);
			buttonObj.transform.localScale = new Vector3(1f,1f,1f);

			buttonObj.labels[0].text = _helpDataList[i].title;
			// Headings stop here, so the title template does not need a button.
			if(_helpDataList[i].titleFlag){ continue; }
			UIButton button = buttonObj.buttons[0];
			// The row index travels in the button name and is parsed back in the click handler to
			// pick the entry whose message is shown.
			button.name = i.ToString();
			button.onClick.Clear();
			button.onClick.Add(new EventDelegate(()=>{
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select,false,1f,0.8f);
				commentaryWindow.SettingCommentary("ヘルプ",_helpDataList[int.Parse(button.name)].msg);
			}));

		}
		// The templates are hidden only after cloning, so the clones made while the templates were
		// still active stay visible.
		helpButtonOriginal.gameObject.SetActive(false);
		titleOriginal.gameObject.SetActive(false);
		
		// Resetting after the rows are added makes the scroll view start at the top of the full
		// list.
		helpScrollView.ResetPosition();
	}

	// ヘルプ用データクラス
	public class HelpData{
		/// <summary>
		/// Entries are fixed once built, because the setters are private.
		/// </summary>
		public HelpData(string title,string msg,bool titleFlag = false){
			this.title = title;
			this.msg = msg;
			this.titleFlag = titleFlag;
		}
		public string title{get; private set;}
		public string msg{get; private set;}
		public bool titleFlag{get;private set;}	// タイトル用かどうか
	}
}
