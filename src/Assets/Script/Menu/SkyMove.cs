/*
 * Scrolls cloud textures leftward, each at its own random speed, and respawns each one on the
 * right with a new height and speed once it passes x -600.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkyMove : MonoBehaviour {

	[SerializeField]
	private List<UITexture> clouds;

	List<float> cloudSpeed;

	// Use this for initialization
	void Start () {
		cloudSpeed = new List<float> ();
		for(int i= 0;i<clouds.Count;i++){
			cloudSpeed.Add(0);
			// Parking each cloud at x -5000 with speed 0 makes the first Update respawn every
			// cloud at a random place and speed.
			clouds[i].transform.localPosition = new Vector3(-5000,0,0);
		}
	}
	
	// Update is called once per frame
	void Update () {


		for(int i= 0;i<clouds.Count;i++){
			Vector3 pos = clouds[i].transform.localPosition;
			
			pos.x -= Time.deltaTime * cloudSpeed[i];
			
			
			if(pos.x <= -600){
				pos.x = 500+Random.Range(0,455);
				cloudSpeed[i] = Random.Range(20,100);
				pos.y = Random.Range(250,455);
			}
			
			clouds[i].transform.localPosition = pos;
		}

	
	}
}
