/*
 * Shows a drop animation of treasure icons over a window, using a fixed pool of ten sprite
 * animators cloned once from a template. The constructor builds the pool and hides it.
 * PlayAnimation runs as a coroutine: it first hides every pooled animator, then for each entry
 * places one animator above its slot, plays the clip named by that entry, tweens it down, waits
 * 0.2 seconds and plays a sound chosen by the entry's value. Entries are indices into the eight
 * clip names, and the list can hold at most ten because it indexes straight into the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PrivateHomeDropEffect
{
    List<tk2dSpriteAnimator> dropObjList;
    List<tk2dSpriteAnimationClip> animationClip;

    public PrivateHomeDropEffect(tk2dSpriteAnimator sprite, GameObject window)
    {
        dropObjList = new List<tk2dSpriteAnimator>();

        // The clones are parented under the window, so the local positions set in PlayAnimation
        // are relative to it. The template is hidden afterwards and is never played.
        for (int a = 0; a < 10; a++)
        {
           tk2dSpriteAnimator ani= GameObject.Instantiate(sprite);
           ani.transform.parent = window.transform;
           ani.gameObject.SetActive(false);

           dropObjList.Add(ani);
        }

        sprite.gameObject.SetActive(false);
    }

    public IEnumerator PlayAnimation(List<int> treasureList,float defY)
    {
        WaitForSeconds wait = new WaitForSeconds(0.2f);

        ClearAllTreasure();

        string[] spriteNames = { "Treasure1", "Treasure2", "Treasure3", 
                                   "Treasure4","Treasure5", "Treasure6", "Treasure7"
                               ,"Treasure8"};

        for (int i = 0; i < treasureList.Count; i++)
        {
            float distance = 120;

            // Entries 0 to 4 form a top row 120 apart, starting near -250 with an integer jitter
            // of -30 to 29. Entries 5 and up move back 600 and down 100, so entry 5 lands near
            // -250 and entry 6 near -130 on the second row.
            float baseX = -250 + (i * distance) + UnityEngine.Random.Range(-30, 30);
            float baseY = defY;

            //下の列
            if (i >= 5)
            {
                baseX -= (distance * 5);
                baseY -= 100;
            }

            Vector3 point=dropObjList[i].transform.localPosition;
            point.x = baseX;
            // It starts 50 to 99 units above its slot so the tween below can drop it into place.
            point.y = baseY + UnityEngine.Random.Range(50,100);

            dropObjList[i].transform.localPosition = point;

            dropObjList[i].Play(spriteNames[treasureList[i]]);
            dropObjList[i].gameObject.SetActive(true);

            iTween.MoveTo(dropObjList[i].gameObject, iTween.Hash("y", baseY,
                "time",UnityEngine.Random.Range(0.25f,0.5f),"easetype",iTween.EaseType.easeInOutBack,
                "islocal",true));

            yield return wait;

            // The sound follows the entry value: 3 plays the congratulations sound, 7 or more
            // plays the victory sound, and every other value plays the open sound.
            if (treasureList[i] == 3)
            {
                SoundManager.main.Play(SoundManager.SOUND_TYPE.congratulations, false, 1.0f, 0.8f);
            }
            else if (treasureList[i] >= 7)
            {
                SoundManager.main.Play(SoundManager.SOUND_TYPE.victory, false, 1.0f, 0.8f);
            }
            else
            {
                SoundManager.main.Play(SoundManager.SOUND_TYPE.treasureOpen1, false, 1.0f, 0.8f);
            }
        }
    }

    void ClearAllTreasure()
    {
        for (int a = 0; a < 10; a++)
        {
            dropObjList[a].gameObject.SetActive(false);
        }
    }
}
