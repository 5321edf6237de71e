/*
 * Animates a treasure chest. After a short wait it follows the TreasureMove path, plays an opening
 * sound, swings its lid to -45 degrees, shrinks to nothing and then destroys its shadow. Start
 * moves the shadow under TreasureBoxManager, so the shadow no longer moves with the box. Update
 * then makes it follow the box's x and shrink as the box gets farther from it.
 */
using UnityEngine;
using System.Collections;

public class EffectTreasure : MonoBehaviour {

	[SerializeField]
	private GameObject TreasureBoxMain;
	[SerializeField]
	private GameObject FutaObj;
	[SerializeField]
	private GameObject Shadow;
	
	private int scene = 0;
	
	private int gold;
	// Use this for initialization
	void Start () {
		transform.localPosition = new Vector3(0,0,-500);
		FutaObj.transform.localEulerAngles = new Vector3(0,0,0);
		
		StartCoroutine(boxMove());
		Shadow.transform.parent = TreasureBoxManager.GetInstance().transform;
	}
	
	// Update is called once per frame
	void Update () {
		ShadowMove();
	}
	
	private void ShadowMove(){
		if(Shadow != null){
			Vector3 newPos = Shadow.transform.localPosition;
			newPos.x = transform.localPosition.x + 9;
			Shadow.transform.localPosition = newPos;
			
			float length = Vector2.Distance(this.transform.localPosition,newPos);
			// A distance of 80 gives a scale of 0.5, while anything within 40 units, including 0,
			// is capped at full size.
			float scale = 40 / length;
			
			if(scale >= 1 ) scale = 1;
			
			Shadow.transform.localScale = new Vector3(3.8f*scale,13*scale,1*scale);
		}
	}
	
	public void setGold(int goldVal){
		gold = goldVal;
	}
	
	private IEnumerator boxMove(){
		
		Vector3[] Points = iTweenPath.GetPath ("TreasureMove");
		gameObject.transform.localPosition = Points[0];
		
		yield return new WaitForSeconds(0.2f);
		iTween.MoveTo(gameObject,iTween.Hash(
	    "path",Points,"time",0.8f,
		"islocal",true,
	    "easetype",iTween.EaseType.linear));
		
		
		// Waits the same 0.8 seconds as the path tween, so the sound and the lid swing start when
		// the box arrives.
		yield return new WaitForSeconds(0.8f);
		SoundManager.main.Play(SoundManager.SOUND_TYPE.treasureOpen1,false,1f,0.8f);
		
		
		
		iTween.RotateTo(FutaObj,iTween.Hash(
	    "x",-45,"time",0.1f,"islocal",true,
		"easetype",iTween.EaseType.easeOutElastic));
		
		yield return new WaitForSeconds(1.5f);
		iTween.ScaleTo(gameObject,iTween.Hash(
	    "x",0,"y",0,"time",0.5f,"islocal",true,
		"easetype",iTween.EaseType.linear));
		
		yield return new WaitForSeconds(0.6f);
		Destroy(Shadow.gameObject);
	}
	
}
