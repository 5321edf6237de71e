/*
 * Shows four lances that pop in one after another and then fly upward, and ends the whole effect
 * after ten seconds. OnAwake clones the lance template four times under this effect and attaches a
 * LanceSpecialBeforeMove to each clone. OnStart resets every mover with its index, and OnMove
 * calls each mover's Move every frame. The nested class defines no Update, so lances move only
 * through those calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanceSpecialBefore : EffectMain
{
    public class LanceSpecialBeforeMove : MonoBehaviour
    {
        private int scene;

        private float timer;

        public LanceSpecialBeforeMove()
        {
        }

        public void MoveStart(int index)
        {
            scene = 0;
            // A negative start timer staggers the lances: index 0 starts at 0 and index 3 at -0.6,
            // so lance 3 appears 0.6 seconds after lance 0.
            timer = -index * 0.2f;
            base.transform.localScale = new Vector3(0f, 0f, 0f);
            // Places the lances 50 units apart, from x = -100 to x = 50.
            base.transform.localPosition = new Vector3(-100 + index * 50, 0f, 50f);
        }

        public void Move()
        {
            timer += Time.deltaTime;
            switch (scene)
            {
                case 0:
                    // While timer is between 0 and 0.25 the scale is timer * 600, which reaches
                    // 150 at 0.25. At that point the scale is fixed at 150, timer restarts and the
                    // rise begins with a sound.
                    if (timer >= 0.25f)
                    {
                        base.transform.localScale = new Vector3(150f, 150f, 1f);
                        scene++;
                        timer = 0f;
                        SoundManager.main.Play(SoundManager.SOUND_TYPE.AxGesture, false, 1f, 0.8f);
                    }
                    else if (timer <= 0f)
                    {
                        base.transform.localScale = new Vector3(0f, 0f, 1f);
                    }
                    else
                    {
                        base.transform.localScale = new Vector3(timer * 600f, timer * 600f, timer * 600f);
                    }
                    break;
                case 1:
                    {
                        Vector3 position = base.transform.localPosition;
                        // Rises 1000 units per second. After three seconds, scene 2 does nothing,
                        // so the lance stays where it is.
                        position.y += Time.deltaTime * 1000f;
                        base.transform.localPosition = position;
                        if (timer >= 3f)
                        {
                            scene++;
                        }
                        break;
                    }
                case 2:
                    break;
            }
        }
    }

    [SerializeField]
    private GameObject lanceObjectOriginal;

    private List<GameObject> lanceObjectList;

    private List<LanceSpecialBeforeMove> lanceMoveList;

    private const int MAX_LANCE = 4;

    private float effectTimer;

    public LanceSpecialBefore()
    {
    }

    public override void OnAwake()
    {
        base.OnAwake();
        lanceObjectList = new List<GameObject>();
        lanceMoveList = new List<LanceSpecialBefore.LanceSpecialBeforeMove>();
        for (int i = 0; i < MAX_LANCE; i++)
        {
            GameObject lance = Object.Instantiate(lanceObjectOriginal);
            lance.transform.parent = base.transform;
            lance.transform.localScale = new Vector3(0f, 0f, 0f);
            lance.name = "lance" + i;
            lanceMoveList.Add(lance.AddComponent<LanceSpecialBefore.LanceSpecialBeforeMove>());
            lanceObjectList.Add(lance);
        }
        // Hides the template so only the four clones show.
        lanceObjectOriginal.gameObject.SetActive(false);
    }

    public override void OnStart(EffectMain main)
    {
        base.OnStart(main);
        effectTimer = 0f;
        for (int i = 0; i < lanceMoveList.Count; i++)
        {
            lanceMoveList[i].MoveStart(i);
        }
    }

    public override void OnMove()
    {
        base.OnMove();
        effectTimer += Time.deltaTime;
        // The last lance finishes its rise at about 3.85 seconds, well before this ten-second end.
        if (effectTimer >= 10f)
        {
            effectTimer = 0f;
            InitEffect();
            return;
        }
        for (int i = 0; i < lanceMoveList.Count; i++)
        {
            lanceMoveList[i].Move();
        }
    }
}
