/*
 * Reads the privateHome_master CSV from Resources/Master, turns each row into a DropData entry and
 * keeps the list for GetPrivateHomeDrop. Loadig must run first, since until then the getter
 * returns null, and each call rebuilds the list from scratch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class HomeDropMaster : CsvLoadBase {
	
	
	private List<DropData> dropData;
	
	
	public void Loadig(){
		
		dropData = new List<DropData>();
		StartLoadDrop(dropData,"privateHome_master");
			
	}
	
	public List<DropData> GetPrivateHomeDrop(){
		return dropData;
	}
	
	
	private void StartLoadDrop(List<DropData> dropList,string fileName){
		
		TextAsset asset = Resources.Load(string.Format("Master/{0}", fileName)) as TextAsset;
		ArrayList rows = Library.ConvertCSV(asset.ToString());
		foreach(ArrayList csvData in rows){
			DropData drop = new DropData();
			string [] columns = (string [])csvData.ToArray (typeof(string));
			LoadDropItemData(drop,columns,1);
			dropList.Add(drop);
		}
		asset = null;
	}
	
	
	
}
