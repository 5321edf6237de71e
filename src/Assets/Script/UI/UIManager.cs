/*
 * Singleton that owns every pop-up screen. Start loads one prefab per UI_TYPE from Resources.
 * UI_Open then reuses an existing instance of the requested type, or instantiates the matching
 * prefab, parents it under this object and keeps it in UIs. Each type is therefore created once,
 * and later openings only reactivate it. Close, query and clear methods search that list by each
 * screen's type field. It also stores item results and holds a commentary window prefab and
 * comment character prefabs for screens to clone.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIManager : MonoBehaviour
{
	/// <summary>
	/// Set in Start, so getInstance returns null until this component's Start has run.
	/// </summary>
	private static UIManager Instance;
    private UIBase[] UIBaseData;

    private List<UIBase> UIs;

    [SerializeField]
    CommentaryWindow commentaryWindow;

    [SerializeField]
    List<GameObject> CommentCharaList;

    public Camera UICamera;

    public System.Action<UIEnum.UI_TYPE, UIBase> OnOpen;
    public System.Action OnClose;

    StockItemResult stockItemResult;

    HomeManager homeManager;

    void Start()
    {
		Instance = this;
        UIs = new List<UIBase>();
        UIBaseData = new UIBase[(int)UIEnum.UI_TYPE.Num];

        for (int i = 0; i < (int)UIEnum.UI_TYPE.Num; i++)
		{
            // Parsing the number's text yields the enum member with that value; for example, "4"
            // becomes UI_HOME, whose prefab is loaded from "UI/UI_HOME".
            UIEnum.UI_TYPE type = (UIEnum.UI_TYPE)System.Enum.Parse(typeof(UIEnum.UI_TYPE), i.ToString());
            string path = "UI/" + type.ToString();
			// A prefab with a UIBase component must exist at every path, because the result is
			// used without a check.
			GameObject uiObj = (GameObject)Resources.Load(path);
			UIBase uiBase = uiObj.GetComponent<UIBase>();
            UIBaseData[i] = uiBase;
        }

        stockItemResult = new StockItemResult();
    }

    public HomeManager GetHomeManager()
    {
        return homeManager;
    }

    public void SetHomeManager(HomeManager home)
    {
        homeManager = home;
    }

    public IEnumerator UICreateMove()
    {
        yield return new WaitForSeconds(2.5f);
    }

    public static UIManager getInstance()
    {
        return Instance;
    }

    public UIBase UI_Open(UIEnum.UI_TYPE type)
    {
        // Existing instances are matched on their type field, which subclasses set in OnStart. The
        // lookup therefore relies on that value agreeing with the prefab name used below.
        for(int i = 0; i < UIs.Count; i++)
        {
            if(UIs[i].type == type)
            {
                UIs[i].open();

                if(OnOpen != null)
                {
                    OnOpen(type, UIs[i]);
                }

                return UIs[i];
            }
        }

        for (int i = 0; i < UIBaseData.Length; i++)
        {
            // New instances are chosen by prefab name, not by the type field.
            if (UIBaseData[i].name == type.ToString())
            {
                UIBase nUI = Instantiate(UIBaseData[i]);
                // OnStart runs before parenting and open(), so subclasses can build their child
                // objects before OpenMove runs on the first opening.
                nUI.OnStart(this);
                nUI.transform.parent = this.transform;
                nUI.transform.localPosition = new Vector3(0,0,0);
                nUI.transform.localScale = new Vector3(1, 1, 1);
                nUI.open();
                // Assigned after open() and replaces any OnClose set on the instance, so closing
                // any managed screen raises this manager's OnClose.
                nUI.OnClose = CloseUIEvent;
                UIs.Add(nUI);

                if (OnOpen != null)
                {
                    OnOpen(type, nUI);
                }


                return nUI;
            }
        }

        Debug.LogError("NotOpen!!!!!!!" + type.ToString());

        return null;
    }

    public void UI_Close(UIEnum.UI_TYPE type)
    {
        for (int i = 0; i < UIs.Count; i++)
        {
            if (UIs[i].type == type)
            {
                UIs[i].Close();
                break;
            }
        }
    }

    public bool is_UI_Open(UIEnum.UI_TYPE type)
    {
        for(int i = 0;i < UIs.Count;i++)
        {
            if (UIs[i].type == type)
            {
                return UIs[i].gameObject.activeSelf;
            }
        }
        return false;
    }

    /// <summary>
    /// True when any managed screen other than the given type is active.
    /// </summary>
    public bool is_UI_OpenToOutside(UIEnum.UI_TYPE type)
    {
        for (int i = 0; i < UIs.Count; i++)
        {
            if (UIs[i].type == type)
            {
                continue;
            }

            if (UIs[i].gameObject.activeSelf)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Closes every active screen except those of the given type. With the default Num, every
    /// screen whose type isn't Num is closed.
    /// </summary>
    public void UI_Clear(UIEnum.UI_TYPE type = UIEnum.UI_TYPE.Num)
    {
        for (int i = 0; i < UIs.Count; i++)
        {
            if (UIs[i].type == type)
            {
                continue;
            }

            if(UIs[i].gameObject.activeSelf)
            {
                UIs[i].Close();
            }
        }
    }

    public CommentaryWindow CreateCommentaryWindow(GameObject baseObj)
    {
        CommentaryWindow window = Instantiate(commentaryWindow);
        window.transform.parent = baseObj.transform;
        window.transform.localPosition = new Vector3(0, 0, 0);
        window.transform.localScale = new Vector3(1, 1, 1);
        return window;
    }

    public void AddItemResultData(StockItemResult.ItemResultBase itemResultBase)
    {
        stockItemResult.AddResultData(itemResultBase);
    }

    public void ClearItemResultData()
    {
        stockItemResult.Clear();
    }

    public List<StockItemResult.ItemResultBase> GetItemResultData()
    {
        return stockItemResult.GetResultList();
    }

    public List<UIBase> GetUIs()
    {
        return UIs;
    }

    public GameObject CreateCommentChara(string charaName)
    {
        // Matched by prefab name. Returns a fresh copy at the scene root, or null when no entry
        // has that name.
        GameObject obj = CommentCharaList.Find(x => x.name == charaName);

        if(obj != null)
        {
            return Instantiate(obj);
        }

        return null;
    }

    void CloseUIEvent()
    {
        if(OnClose != null)
        {
            OnClose();
        }
    }
}
