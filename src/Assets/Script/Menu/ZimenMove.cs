/*
 * Scrolls ground tiles left at 120 units per second, keeping them 250 apart from the first tile.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZimenMove : MonoBehaviour {

	[SerializeField]
	private List<UITexture> zimens;

	void Update () {

		float pos_x = zimens [0].transform.localPosition.x;
		float ratio = 250;

		// Once the first tile reaches -500, it moves to the end of the list, so the loop below
		// places it 250 beyond the last tile.
		if (pos_x <= -ratio*2) {
			UITexture sample = zimens[0];
			zimens.Add(sample);
			zimens.Remove(zimens[0]);
		}

		pos_x = zimens [0].transform.localPosition.x;


		pos_x -= Time.deltaTime * 120f;

		for(int i= 0;i<zimens.Count;i++){
			Vector3 pos = zimens[i].transform.localPosition;

			pos.x = pos_x + ratio * i;


			zimens[i].transform.localPosition = pos;
		}
	}
}
