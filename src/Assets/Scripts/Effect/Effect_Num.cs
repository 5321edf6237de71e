/*
 * Shows a number as a row of digit sprites that pops in, rises and fades. OnAwake clones a fixed
 * pool of ten digit sprites from a hidden template. setNum picks a sprite for each digit, lays the
 * digits out, colours them and scales the effect in. OnMove moves the effect upward each frame,
 * fades it once its hold time runs out, and then hands it back through InitEffect.
 */
using UnityEngine;
using System.Collections.Generic;
public class Effect_Num : EffectMain
{
    [SerializeField]
    private tk2dSprite numOriginal;
    [SerializeField]
    private GameObject CriticalObject;

    private List<tk2dSprite> numList;

    /// <summary>
    /// Serves as both the pool size and the number base: ten digit slots, so at most ten decimal
    /// digits can be shown.
    /// </summary>
    public const int MAX_NUMS = 10;

    private Color settingColor;

    private float timer;

    public override void OnAwake()
    {
        base.OnAwake();

        numList = new List<tk2dSprite>();

        numOriginal.gameObject.SetActive(false);

        int place = 1;

        for (int i = 0; i < MAX_NUMS; i++)
        {
            tk2dSprite digit = Object.Instantiate(numOriginal);
            digit.gameObject.SetActive(false);
            digit.transform.parent = transform;

            numList.Add(digit);

            // Names the clones by place value: 1, 10, 100 and so on up to 1000000000.
            digit.name = "" + place;

            place *= MAX_NUMS;
        }
        
    }

    public override void OnStart(EffectMain main)
    {
        base.OnStart(main);

        timer = 0;
    }

    public void setNum(int num, float big, UnityEngine.Color col, bool critical)
    {
        settingColor = col;

        int count = 0;
        int target = num;

        for (int i = 0; i < numList.Count; i++)
        {
            numList[i].gameObject.SetActive(false);
        }

        // Digits are read least significant first. Example: 305 sets slot 0 to 5, slot 1 to 0 and
        // slot 2 to 3, then stops with count 3; 0 shows a single 0.
        for (int i = 0; i < numList.Count; i++)
        {
            int index = target % MAX_NUMS;
            count++;

            bool end = false;

            if (target >= MAX_NUMS)
            {
                target /= MAX_NUMS;
            }
            else
            {
                end = true;
            }

            numList[i].SetSprite("num_damage" + index);

            numList[i].gameObject.SetActive(true);

            if (end)
            {
                break;
            }
        }

        // Longer numbers stay up longer: 3 digits hold for 1 second before fading.
        timer = 0.25f + (count * 0.25f);

       

        float baseX = 0;
        float y = 30;

        for (int i = 0; i < count; i++)
        {
            Vector3 pos = numList[i].transform.localPosition;

            // Centres the row with the ones digit rightmost: for count 3, x is 37.5, 12.5 and
            // -12.5.
            pos.x = 25f * count / 2f - i * 25 + baseX;

            pos.y =  y;
            pos.z = 0;

            numList[i].transform.localPosition = pos;

            numList[i].color = new Color(settingColor.r, settingColor.g, settingColor.b, 1);
        }

        // Starting from zero scale lets the easeOutBack tween pop the number up to 0.8 times big
        // in 0.25 seconds.
        transform.localScale = new Vector3(0, 0, 0);

        float value = 0.8f * big;

        //強制的に拡大する
        iTween.ScaleTo(gameObject, iTween.Hash("x", value, "y", value, "time", 0.25f, "easeType", iTween.EaseType.easeOutBack));

        CriticalObject.gameObject.SetActive(critical);
    }

    public override void OnMove()
    {

        timer -= Time.deltaTime;

        Vector3 pos = transform.localPosition;

        pos.y += Time.deltaTime * 220;
        pos.z = 200;

        transform.localPosition = pos;

        if (timer <= 0)
        {
            // Alpha is read from slot 0, which setNum always fills, and drops by 2 per second, so
            // the fade lasts about half a second.
            float a = numList[0].color.a;
            a -= Time.deltaTime * 2;

            for (int i = 0; i < numList.Count; i++)
            {
                numList[i].color = new Color(settingColor.r, settingColor.g, settingColor.b, a);
            }

            if (a <= 0)
            {
              InitEffect();
            }
           
        }

        


    }


}
