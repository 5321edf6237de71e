/*
 * Keeps an enemy's shadow as a child of the enemy while it lives, set at a given y and 4 units
 * along z. After deadShadow, the shadow is moved under EnemyManager and each frame copies only the
 * enemy's local x, so its height no longer follows the enemy.
 */
using UnityEngine;

public class EnemyShadow : MonoBehaviour {
	private Transform oyaObj;
	private float yHeight;
	private float firstY;
	private bool deadShadowFlag = false;
	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(deadShadowFlag){
			Vector3 v = transform.localPosition;
			if(oyaObj != null){
				v.x = oyaObj.transform.localPosition.x;	
				
				transform.localPosition = v;
			}
		}
	}
	
	public void initShadow(Transform oya,float y){
		deadShadowFlag = false;
		oyaObj = oya;
		transform.parent = oyaObj.transform;
		
		transform.localScale = new Vector3(1,1,1);
		// firstY is the shadow's height in the enemy's parent space: the given offset plus the
		// enemy's own y.
		firstY = y + oyaObj.transform.localPosition.y;
		Vector3 pos = Vector3.zero;
		pos.y = y;
		pos.z = +4;
		transform.localPosition = pos;
	}
	
	public void deadShadow(){
		transform.parent = EnemyManager.getInstance().transform;
		deadShadowFlag = true;
	}
	
	public void setHeight(float y){
		Vector3 newPos = transform.localPosition;
		newPos.y = y;
		
		transform.localPosition = newPos;
	}
	
	public void setFirstY(float y){
		firstY = y;
	}
	
	public void setScale(float scale){
		transform.localScale = new Vector3(scale,scale,scale);
	}
	
	public float getFirstY(){
		return firstY;
	}
}
