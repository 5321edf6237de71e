/*
 * Wraps a ParticleSystem as an effect: OnStart clears and replays it, and OnMove clears it again
 * on every frame once it has stopped.
 */
using UnityEngine;

public class ParticleMove : EffectMain
{
    [SerializeField]
    private ParticleSystem ParticleObj;

	private float timer;

	private int scene;

    private float hitTimer;

	public override void OnAwake()
	{
        base.OnAwake();
	}

	public override void OnStart(EffectMain main)
	{
		base.OnStart(main);
		scene = 0;
        timer = 0;

    

        // Clearing before Play drops particles left from an earlier run of this effect, so each
        // start begins empty.
        eraseParticle();
        ParticleObj.Play(true);
	}

    private void eraseParticle()
    {
        
        ParticleObj.Clear();
    }

    public override void OnMove()
    {
        if (ParticleObj.isStopped)
        {
            eraseParticle();
        }

        base.OnMove();

    }

    public override void HitEraseEvent(GameObject obj)
    {
        base.HitEraseEvent(obj);


    }
	

}
