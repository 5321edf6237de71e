using UnityEngine;

public class BattleCounter : MonoBehaviour
{
    float battleCounterTime;

    bool countMode;

   
    // Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (countMode)
        {
            // Counts down in seconds of frame time, only while countMode is set.
            battleCounterTime -= Time.deltaTime;

            if (battleCounterTime <= 0)
            {
            }
        }
	}
}
