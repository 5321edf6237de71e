/*
 * Turns the victory of this battle into an ending scene. Once the base sequence reaches TREASURE,
 * there are five seconds of quaking with sound and shakes that grow stronger. A fade follows, and
 * after one more second play moves to stage 205 instead of the usual reward steps.
 */
using UnityEngine;

/// <summary>
/// 戦闘勝利時の処理(闇の王用)
/// </summary>
public class VictoryManager_DarkKing : VictoryManager {
	
	public VictoryManager_DarkKing(GameManager game) : base(game) {
		
	}

	float shakeTimer;
	int shakeNum;

	//勝利
	public override void VictoryMove()
	{
		base.VictoryMove ();

		// This runs after base.VictoryMove, so the same call that moves POSE_WAIT to TREASURE is
		// redirected at once, and the base treasure step never runs.
		switch (victory_scene)
		{
			
			//------------
		case VictoryScene.TREASURE:

			victory_scene = VictoryScene.DARK_KING_VICTORY_WAIT;
			victory_timer = 0.0f;
			
			SoundManager.main.Play(SoundManager.SOUND_TYPE.Zisin,false,1.0f,0.8f);
						
			ShackManager.getInstance().shake(1.5f * 10);

			break;
			
			
			
		case VictoryScene.DARK_KING_VICTORY_WAIT:
			
			victory_timer += Time.deltaTime;
			
			
			ShakeAnime();
			
			if (victory_timer >= 5.0f) {
				victory_timer = 0.0f;
				
				FadeMove.getInstance().StartFade();
				victory_scene = VictoryScene.DARK_KING_VICTORY_FADE_WAIT;
			}

			break;
			
			
			//------------
		case VictoryScene.DARK_KING_VICTORY_FADE_WAIT:
			victory_timer += Time.deltaTime;
			
			
			ShakeAnime();
			
			if (victory_timer >= 1.0f) {
				//ステージ指定移動
				GameManager.getInstance().GetBattleManager().NowStageId = 205;
				GameManager.getInstance().GoToStageSetting();
			}
			
			//終了
			break;
			
		}
		
	}



	void ShakeAnime() {
		shakeTimer+= Time.deltaTime;
		
		//0.5秒おきにガタゴト
		
		if (shakeTimer >= 0.5f) {
			shakeTimer = 0;
			//効果音だして
			SoundManager.main.Play(SoundManager.SOUND_TYPE.Zisin,false);
			
			//画面振動
			ShackManager.getInstance().shake(10 + 5*(shakeNum));
			
			shakeNum += 1;			//回を増やす
		}
		
	}

}
