/*
 * Collects the item results of one drop or gacha run as a list of plain records. Each record holds
 * the kind, texts, value, id, new-drop flag, level-up text and icon name. Results are appended one
 * by one, read back as the live list, and cleared before the next run.
 */
using System.Collections.Generic;

using fastJSON;

/// <summary>
/// アイテム結果に渡すデータ
/// 何をどれだけゲットしたかを処理する
/// </summary>
public class StockItemResult
{
    /// <summary>
    /// Plain data holder. The constructor copies each argument into the matching field, with
    /// skillLevelMsg landing in levelUpMsg and iconName in charaIconName.
    /// </summary>
    public class ItemResultBase
    {
        public TreasureBoxDataBase.ITEM_KIND kind;
        public string nameMsg;
        public string detailMsg;
        public int itemVal;
        public int itemId;
        public bool isNewDrop;
        public string levelUpMsg;
        public string charaIconName;
        public ItemResultBase(TreasureBoxDataBase.ITEM_KIND Kind, string name, string detail, int itemVal, int itemId, bool isNewDrop, string skillLevelMsg, string iconName)
        {
            this.kind = Kind;
            this.nameMsg = name;
            this.detailMsg = detail;
            this.itemVal = itemVal;
            this.itemId = itemId;
            this.isNewDrop = isNewDrop;
            this.levelUpMsg = skillLevelMsg;
            this.charaIconName = iconName;
        }
    }
    private List<ItemResultBase> ResultList = new List<ItemResultBase>();
    public StockItemResult()
    {

    }

    public void AddResultData(StockItemResult.ItemResultBase itemResultBase)
    {
        ResultList.Add(itemResultBase);
    }

    public void Clear()
    {
        ResultList.Clear();
    }

    /// <summary>
    /// Returns the internal list itself, so changes made by the caller, or a later Clear, show up
    /// in any reference already handed out.
    /// </summary>
    public List<ItemResultBase> GetResultList()
    {
        return ResultList;
    }
}
