/*
 * Plays the current background track on two AudioSources that take turns. When the active source
 * reaches the track's loop end time or stops, it is stopped and the other starts at the loop start
 * time. The per-track tables are indexed by the SOUND_TYPE_BGM value. FeadOutBGM makes Update
 * lower the volume until it reaches zero and then stop, saving the play position so playBgm can
 * resume that track later.
 */
using UnityEngine;

public class SoundBgm : MonoBehaviour {

    public AudioSource[] audios;

    public static SoundBgm main;
    public AudioClip[] clips;
    /// <summary>
    /// Loop start times in seconds, indexed by the BGM enum value; oldTimer is sized from this
    /// array's length.
    /// </summary>
    private float[] loopStartTimer=new float[]{
        0f,
        14.6f,
        3.294f,
        3.959f,
        0.366f,
        0.025f,
        5.843f,
        0f,
        8.025f
    };
    private float[] loopEndTimer=new float[]{
        0f,
        66.511f,
        52.525f,
        66.91f,
        54.911f,
        40.006f,
        40.754f,
        80f,
        64.025f
    };
    /// <summary>
    /// Base volume for each track, multiplied by the player's BGM setting out of 100.
    /// </summary>
    private float[] AudioVal = new float[]
    {
        0f,0.7f,0.8f,0.4f,0.7f,0.7f,0.7f,0.6f,0.8f
    };

    private float[] oldTimer;
    private float feadval = 0f;



    private int _nowSoundIndex;
    private GameEnum.SOUND_TYPE_BGM _nowBgm;

    private bool play = false;

    private bool end = false;
    void Awake()
    {
        main = this;
        oldTimer = new float[loopStartTimer.Length]; ;
    }
    void Update()
    {
        // play is only set by playOn, 0.1 seconds after playBgm, so the loop check waits until a
        // track has been started.
        if (play)
        {
            if (end)
            {



                // Falls by 1/5 per second from the value set in FeadOutBGM, so a start value of
                // 0.7 takes 3.5 seconds to reach zero.
                feadval -= Time.deltaTime / 5;
                audios[0].volume = feadval;
                audios[1].volume = feadval;
                if (feadval <= 0)
                {
                    stop();
                    return;
                }
            }
            float clipTime = audios[_nowSoundIndex].clip.length;
            float playTime = audios[_nowSoundIndex].time;

            // A source that stopped on its own also triggers the switch, so a track ending before
            // its loop end time still loops.
            if (playTime >= loopEndTimer[(int)_nowBgm] || !audios[_nowSoundIndex].isPlaying)
            {
                if (_nowSoundIndex == 0)
                {
                    audios[0].Stop();
                    _nowSoundIndex = 1;
                }
                else
                {
                    audios[1].Stop();
                    _nowSoundIndex = 0;
                }
                audios[_nowSoundIndex].time = loopStartTimer[(int)_nowBgm];
                audios[_nowSoundIndex].Play();


            }
        }
    }

    /// <summary>
    /// Returns at once if the track is already current. A first play starts at 0; otherwise source
    /// 0 resumes from the time that stop saved for that track. If no clip name matches the enum's
    /// text, an error is logged.
    /// </summary>
    public void playBgm(GameEnum.SOUND_TYPE_BGM sound,bool first = false)
    {
        if (sound == _nowBgm)
            return;
        end = false;
        Invoke("playOn", 0.1f);
        _nowSoundIndex = 0;
        _nowBgm = sound;
        try
        {
            for (int i = 0; i < clips.Length; i++)
            {
                if (clips[i].name == sound.ToString())
                {
                    audios[0].clip = clips[i];
                    audios[1].clip = clips[i];
                    UpdateVoluem();
                    if (first)
                    {
                        audios[0].time = 0;
                        audios[1].time = 0;
                    }
                    else
                    {
                        audios[0].time = oldTimer[(int)sound];
                        audios[1].time = 0;
                    }
                    audios[0].Play();
                    return;
                }
            }
        }
        catch
        {
            Library.LogError("PlayBGMERR" + sound.ToString());
        }
        Library.LogError("2PlayBGMERR" + sound.ToString());
    }

    private void playOn()
    {
        play = true;
    }

    public void FeadOutBGM()
    {
        // Start value for the fade, using the same formula as UpdateVoluem: the track's base
        // volume times the BGM setting out of 100.
        feadval = AudioVal[(int)_nowBgm] * (SaveLoad.MySystemData.getbgm() / 100f);
        end = true;
    }
    public void StopFirst()
    {
        stop();
    }
	/// <summary>
	/// Resets _nowBgm to none, so a later playBgm with the same track is not skipped.
	/// </summary>
	private void stop()
    {
        end = false;
        oldTimer[(int)_nowBgm] = audios[_nowSoundIndex].time;
		_nowBgm = GameEnum.SOUND_TYPE_BGM.none;

        audios[0].Stop();
        audios[1].Stop();
        play = false;
    }
    public void UpdateVoluem()
    {
        audios[0].volume = AudioVal[(int)_nowBgm] * (SaveLoad.MySystemData.getbgm() / 100f); ;
        audios[1].volume = AudioVal[(int)_nowBgm] * (SaveLoad.MySystemData.getbgm() / 100f); ;
    }
}
