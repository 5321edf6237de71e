/*
 * Shakes every camera in the serialized array for half a second via iTween, then snaps each back
 * to local position zero. The static instance is set in Start, so getInstance returns null before
 * then.
 */
using UnityEngine;

public class ShackManager : MonoBehaviour {
    private static ShackManager main;
    [SerializeField]
    private GameObject[] cameras;
    public ShackManager()
    {
    }
	// Use this for initialization
	void Start () {
        main = this;
	}
	public static ShackManager getInstance(){
		return main;
	}
	public void shake( float power ){
            for (int i = 0; i < cameras.Length; i++) {
                iTween.ShakePosition(cameras[i], iTween.Hash("x", power, "y", power, "time", 0.5f));
            }

            Invoke("InitPosition", 0.5f);
	}
    private void InitPosition()
    {
        for (int i = 0; i < cameras.Length; i++)
        {
            cameras[i].transform.localPosition = Vector3.zero;
        }
    }
}
