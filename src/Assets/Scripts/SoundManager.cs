/*
 * Loads one AudioClip per SOUND_TYPE value from the Sound folder in Resources a moment after
 * Start, then plays effects by matching clip names to the enum text. Normal effects rotate through
 * the audioSources pool so several can overlap. Special effects always use the single SP source,
 * cutting off whatever it was playing. Volume is scaled by the player's SE setting out of 100.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {
    /// <summary>
    /// Each name must equal a clip name under Sound in Resources. Num is the count and must stay
    /// last.
    /// </summary>
    public enum SOUND_TYPE
    {
        AxAttack,
        AxGesture,
        Buzzer,
        Speed,
        damage,
        button5,
        ori_gameover,
        point,
        coin05,
        Lightning,
        warning,
        Impact,
        ground,
        bomBig,
        bomSmale,
        treasureFall,
        treasureOpen1,
        congratulations,
        victory,
        select,
        lvUp,
        frostimpact,
        move,
        statusup,
        earthimpact,
        stageIn,
        comment,
        katanaSp,
        katanaSp2,
        KatanaSlash,
        KatanaSwing,
        Wind,
        FrameHit,
        Jump,
        Eat,
        Ora,
        kuziraVoice,
        Stick,
        OriHarai,
        MukuroVoice,
        Maou,
        Zisin,
        Dragon,
        Num
    }
    [SerializeField]
	private AudioSource[] audioSources;
	[SerializeField]
	private AudioSource SP_audioSources;
	private int audioIndex = 0;
	private AudioClip[] audioClips;
	
	public static SoundManager main;
	// Use this for initialization
	void Start () {
		main = this;
		StartCoroutine(SoundCreater());
	}

	IEnumerator SoundCreater(){
		yield return new WaitForSeconds( 0.1f );
		// Until this runs, audioClips is null and Play logs errors instead of playing. A slot
		// whose clip fails to load stays null and makes Play's name check throw, which is caught
		// and logged.
		audioClips = new AudioClip[ (int)SOUND_TYPE.Num ];
        for (int i = 0; i < (int)SOUND_TYPE.Num; i++) {
            SOUND_TYPE sound = (SOUND_TYPE)i;
            string path = "Sound/" + sound.ToString();
            audioClips[i] = Resources.Load(path ) as AudioClip;
            
		}
		
		yield return new WaitForSeconds( 0.01f );
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Searches by clip name rather than indexing by the enum value. With a pool of 4 sources, the
    /// fifth normal call reuses source 0 and cuts off its sound. If nothing matched or an exception
    /// occurred, NOTSOUND is logged as well.
    /// </summary>
    public void Play(SOUND_TYPE sound, bool special = false, float pitch = 1.0f, float volume = 0.8f)
    {
        bool playFlag = false;
        volume = volume * SaveLoad.MySystemData.getse() / 100f;
        try
        {
            for (int i = 0; i < audioClips.Length; i++)
            {
                if (audioClips[i].name == sound.ToString())
                {
                    if (special)
                    {
                        SP_audioSources.clip = audioClips[i];
                        SP_audioSources.volume = volume;
                        SP_audioSources.pitch = pitch;
                        SP_audioSources.Play();
                    }
                    else
                    {
                        audioSources[audioIndex].clip = audioClips[i];
                        audioSources[audioIndex].volume = volume;
                        audioSources[audioIndex].pitch = pitch;
                        audioSources[audioIndex].Play();

                        audioIndex++;
                        if (audioIndex >= audioSources.Length)
                        {
                            audioIndex = 0;
                        }
                    }
                    playFlag = true;
                    break;
                }
            }
        }
        catch
        {
            Debug.LogError("Sound Play Errorr!!!" + sound.ToString());
        }

        if (!playFlag)
        {
            Debug.LogError("NOTSOUND!!!" + sound.ToString());
        }
    }


	/// <summary>
	/// Stops only the pooled sources; the special source keeps playing.
	/// </summary>
	public void allStop(){
		for(int i = 0; i < audioSources.Length; i++ ){
			audioSources[i].Stop();
		}
	}


}
