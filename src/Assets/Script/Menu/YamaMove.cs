/*
 * Moves mountain textures left at 40 units per second and wraps each one back to x 500 once it
 * reaches -600.
 */
using UnityEngine;
using System.Collections.Generic;

public class YamaMove : MonoBehaviour {

	[SerializeField]
	private List<UITexture> yamas;
	
	// Update is called once per frame
	void Update () {

		for(int i= 0;i<yamas.Count;i++){
			Vector3 pos = yamas[i].transform.localPosition;
			
			pos.x -= Time.deltaTime * 40;
			
			
			if(pos.x <= -600){
				pos.x = 500;
			}
			
			yamas[i].transform.localPosition = pos;
		}
	}
}
