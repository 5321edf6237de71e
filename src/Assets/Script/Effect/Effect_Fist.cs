/*
 * Plays a punch animation, then 0.1 s later reveals and plays an impact animation with the Impact
 * sound, and 0.3 s after that calls InitEffect, so one run lasts about 0.4 s. OnStart has to run
 * before OnMove because it resets the timer and the scene and hides the impact sprite.
 */
using UnityEngine;

public class Effect_Fist : EffectMain {
    
    //グーエフェクト用アニメーション
    [SerializeField]
    tk2dSpriteAnimator fistAnime;
   //打撃音表情用アニメーション
    [SerializeField]
    tk2dSpriteAnimator impuctAnime;
       //タイマー
    float timer = 0;

    int scene = 0;


    public override void OnStart(EffectMain main)
    {
        //最初のアニメーション再生
        fistAnime.Play();
        // Zero scale hides the impact sprite until step 0 sets it to 0.35.
        impuctAnime.transform.localScale = new Vector3(0, 0);
        timer = 0;
        scene = 0;
        
    }


    public override void OnMove()
    {
        base.OnMove();
        timer += Time.deltaTime;

        switch (scene)
        {
            //グーアニメーション後にドォンというエフェックトを再生
            case 0:
                if (timer >= 0.1f)
                {
                    //再生して表示をはっきりさせる
                    impuctAnime.transform.localScale = new Vector3(0.35f, 0.35f);
                    impuctAnime.Play();

                    timer = 0;
                    SoundManager.main.Play(SoundManager.SOUND_TYPE.Impact);
                    scene++;
                }
                break;
            //タイマーで一定秒後に終了
            case 1:
                if (timer >= 0.3f)
                {
                    InitEffect();
                }
                break;
        }
    }
}
