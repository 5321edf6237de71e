/*
 * Owns a pool of 40 HitMain copies of one template and hands them out round-robin through hitAdd.
 * hitAdd resets the next slot, activates it and arms it. HitFirstSetting must run before hitAdd.
 * NearHotHit reports whether any active HOT hitbox lies within a distance of a point.
 */
using UnityEngine;
using System.Collections.Generic;

public class HitManager : BattleObj {
	/// <summary>
	/// Set in Awake, so GetInstance returns the last HitManager to wake.
	/// </summary>
	private static HitManager Instance;
	
	[SerializeField]
	private HitMain originalHit;
	private List<HitMain> HitData;
	
	private int createIndex = 0;
	
	private AddHitDataBase _awakeningHitDataBase;
	
	void Awake(){
		Instance = this;
	}
	
	public static HitManager GetInstance(){
		return Instance;
	}
	
	public void HitFirstSetting(){
		
		HitData = new List<HitMain>();
		createIndex = 0;
		for(int i = 0 ;i<40;i++){
			HitMain newData =  Instantiate(originalHit);
			HitData.Add(newData);
		}
	}
	
	public void HitClear(){
		for(int i = 0 ;i<40;i++){
			try{
				Destroy(HitData[i].gameObject);
			}catch{
				Library.LogError("HitClear f" + i);
			}
			HitData[i] = null;
		}
	}
	
	public HitMain hitAdd(
		CharaBase chara,
		Vector3 point,
		int damage,
		Vector2 size,
		bool dead,
		EnemyStatus.DEAD_TYPE deadType,
		Vector3 holdVect,
		Vector3 holdRandom,
		int numHit,
		float hitTimer
		){
		// The index advances before use, so the first hit after setup takes slot 1 and slot 0
		// comes last. With 40 slots, the 41st request reuses the first one handed out even if it
		// is still active.
		createIndex += 1;
		if(createIndex >= HitData.Count)
			createIndex = 0;
		
		
		try{
			HitData[createIndex].InitHit();
		}catch{
			Library.LogError("HitINitErro createIndex "+createIndex);
		}
		
		HitData[createIndex].gameObject.SetActive(true);
		HitData[createIndex].HitStart(
			damage,point,size,dead,
			deadType,
			holdVect,holdRandom,
			chara,numHit,hitTimer);
		return HitData[createIndex];
		
	}

	public void HitDataDel(int index){
		HitData[index].gameObject.SetActive(false);
	}

	public bool NearHotHit(Vector3 point,float width){
	
		foreach(HitMain hit in HitData){
			
			if(hit.gameObject.activeSelf == false)continue;
			
			if(hit.DeadType != EnemyStatus.DEAD_TYPE.HOT)continue;
			
			float dis = Vector2.Distance(hit.transform.localPosition,point);
			if(dis <= width) {return true;}
		}
		return false;
	}
}
