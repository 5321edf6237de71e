/*
 * Moves a projectile effect through numbered scenes in OnMove. OnFirstMove picks the travel angle
 * from the effect pattern. Scene 0 creates the first hit area and moves to scene 1, which flies
 * along angle until a 5 second timer ends. HitEraseEvent reacts to each hit: a normal shot ends
 * unless its pattern pierces, and a PowerShot switches to scene 2. Scene 2 is a burst of repeated
 * hits that ends with a large hit and the GoLastScene hook. Scene 3 is a fast 3 second exit.
 */
using UnityEngine;

public class Hadou : EffectMain
{

	protected int scene;
    private float timer;

    private int HitNum;
    public bool PowerShot;

    protected float speed = 15;
    protected float angle;
    /// <summary>
    /// Pattern 2 pierces: it keeps flying after hits and creates a new small hit area every 0.3
    /// seconds.
    /// </summary>
    private const int KANTUU = 2;

    private float hitTimer;
    //--------------------------------シーン一覧
    //0 通常

    //--------------------------------------

	public Hadou()
	{
		
	}

    public override void OnAwake()
    {
        base.OnAwake();
    }

    public override void OnFirstMove()
    {
        base.OnFirstMove();
        
        if (GetEffectPattern() == KANTUU)
        {
            // Pattern 2 turns the current rotation by -90 degrees and travels along that new
            // angle.
            angle = transform.localEulerAngles.z - 90;
            Vector3 euler = transform.localEulerAngles;
            euler.z = angle;
            transform.localEulerAngles = euler;
        }
        else if (GetEffectPattern() == 1)
        {
            // Pattern 1 aims at an enemy and rotates the sprite 90 degrees past the travel angle.
            angle = CalculationEnemyAngle();

            transform.localEulerAngles = new Vector3(0, 0, angle + 90);
        }
        else
        {
            angle = 0;


            transform.localEulerAngles = new Vector3(0, 0, 0);

        }
    }

	public override void OnStart(EffectMain main)
	{
		base.OnStart(main);

        

		scene = 0;
	}

	public override void OnMove()
	{
	

		switch(scene)
		{
            case 0:
                if (PowerShot == true)
                {
                    hitCreate(new Vector3(155, 155, 50), new Vector3(0, 0, 0), new Vector3(0, 0, 0), 4, true, EnemyStatus.DEAD_TYPE.STRAIGHT, 4, 0.1f);
                }
                else
                {
                    hitCreate(new Vector3(90, 90, 50), new Vector3(0, 0, 0), new Vector3(0, 0, 0), 4, true, EnemyStatus.DEAD_TYPE.STRAIGHT, 3, 1f);
                }
				timer = 5;
				scene++;
				break;
			case 1:
				// The step is passed per frame and not scaled by Time.deltaTime, so the distance
				// covered depends on the frame rate.
				moveTarget(speed);
				timer -= Time.deltaTime;

                if (GetEffectPattern() == KANTUU)
                {
                    hitTimer += Time.deltaTime;
                    if (hitTimer >= 0.3f)
                    {
                        hitCreate(new Vector3(80, 80, 50), new Vector3(0, 0, 0), new Vector3(0, 0, 0), 0.2f, false, EnemyStatus.DEAD_TYPE.STRAIGHT, 1, 0.5f);
                        hitTimer = 0;
                    }
                }

                if (timer <= 0)
                {
                    end();
                }
				break;
            case 2:
                 moveTarget(2);
                 timer -= Time.deltaTime;

                if (timer <= 0)
                {
                    // HitNum starts at 10 when the burst begins, so nine repeat hits come 0.1
                    // seconds apart before the final large hit at zero, about one second in all.
                    HitNum--;
                    timer = 0.1f;
                    if (HitNum <= 0)
                    {
                        hitCreate(new Vector3(255, 255, 50), new Vector3(0, 0, 0), new Vector3(0, 0, 0), 4, true, EnemyStatus.DEAD_TYPE.STRAIGHT, 5, 1f);
                        scene++;
                        timer = 3;
                        // Called after scene and timer are set, so an override starts from scene 3
                        // with its 3 second timer already running.
                        GoLastScene();
                    }
                    else
                    {
                        hitCreate(new Vector3(155, 155, 50), new Vector3(0, 0, 0), new Vector3(0, 0, 0), 4, false, EnemyStatus.DEAD_TYPE.STRAIGHT, 5, 0.1f);
                    }
                }

				break;
            case 3:
                moveTarget(36);
                timer -= Time.deltaTime;

                if (timer <= 0)
                {
                    end();
                }
                break;
		}
		
		base.OnMove();

	}

    protected virtual void GoLastScene()
    { 
    
    }

    private void moveTarget(float speed)
    {
        transform.localPosition = Lib_MoveBase.MoveAngle(transform.localPosition, angle, speed);
    }

    private void end()
    {
        InitEffect();
    }

    public override void HitEraseEvent(GameObject obj)
    {
        base.HitEraseEvent(obj);

        EffectMain impact = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Impuct);

        if (impact == null)
        {
            return;
        }

        impact.transform.localPosition = transform.localPosition;

        if (PowerShot == true)
        {
            impact.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);

            Vector3 pos = impact.transform.localPosition;
            // The int overload of Random.Range excludes its maximum, so offsets run from -100 to
            // 99.
            pos.x += Random.Range(-100, 100);
            pos.y += Random.Range(-100, 100);
            impact.transform.localPosition = pos;

            // HitNum is still 0 on the first power hit, so the sound plays then, and again as the
            // burst counts through 9, 6 and 3.
            if (HitNum % 3 == 0)
            {
                SoundManager.main.Play(SoundManager.SOUND_TYPE.AxAttack, false);  
            }

            // Only scenes 0 and 1 start the burst, so hits during the burst don't restart its
            // count.
            if (scene <= 1)
            {
                scene = 2;
                HitNum = 10;
                timer = 0.1f;
            }
        }
        else
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.Impact, false);    
            impact.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);

          
            if (GetEffectPattern() == KANTUU)
            {
                //貫通
            }
            else
            {
                end();
            }
        }


        
      

    }

}
