// SKELETON: 中身は issue「Save data」で書く
[System.Serializable]
public class Save_SpecialItemStatus
{
	public int itemLevel;
	public int itemPar;
}
