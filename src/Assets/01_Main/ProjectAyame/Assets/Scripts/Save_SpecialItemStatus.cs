// SKELETON: 中身は issue「Save data」で書く
public class Save_SpecialItemStatus
{
	public int itemLevel;
	public int itemPar;
}
