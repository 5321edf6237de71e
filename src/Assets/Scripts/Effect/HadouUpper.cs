/*
 * Rises slowly at 50 units per second for 0.55 seconds, then shoots up at 2500 units per second
 * and hands itself back through InitEffect after 3 more seconds.
 */
using UnityEngine;

public class HadouUpper : EffectMain
{
	private int scene;
    private float timer;

    //--------------------------------シーン一覧
    //0 通常

    //--------------------------------------

	public HadouUpper()
	{
		
	}

	public override void OnStart(EffectMain main)
	{
		base.OnStart(main);
		scene = 0;
        timer = 0;
	}

	public override void OnMove()
	{
		Vector3 pos = transform.localPosition;

        timer += Time.deltaTime;

		switch(scene)
		{
            case 0:

                pos.y += Time.deltaTime * 50;

                if (timer >= 0.55f)
                {
                    scene++;
                    // Resetting the timer lets the second phase measure its own 3 seconds.
                    timer = 0;
                }
				break;

            case 1:
                pos.y += Time.deltaTime * 2500;

                if (timer >= 3f)
                {
                    InitEffect();
                }

                break;
		}

		transform.localPosition = pos;

	}
}
