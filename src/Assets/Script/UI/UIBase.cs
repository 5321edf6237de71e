/*
 * Base for every pop-up screen. UIManager instantiates it, calls OnStart once with itself, and
 * then calls open(). Unity's Update drives the overridable Move each frame, and Close raises
 * OnClose before hiding the object. On the stage select scene, open() and Close() together hold
 * route input: opening any non-home screen stops input, and closing releases it only when no other
 * non-home screen is still active. OpenMove is the hook subclasses extend to reset their state on
 * every opening.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIBase : MonoBehaviour
{
    protected UIManager uiManager;

    public UIEnum.UI_TYPE type;
    public UIEnumSub.UI_OPEN_MOVE openType;

    public UIEnumSub.UI_CLOSE_MOVE closeType;

    RouteManager.TownRouteNames closeBackRoute;

    /// <summary>
    /// Passed as iTween's ignoretimescale. It is set false in Start, so the slide-in follows
    /// Time.timeScale.
    /// </summary>
    bool noreTime;

    [SerializeField]
    protected UIButton BackButton;

    [SerializeField]
    bool notCloseUI;

    public System.Action OnClose;

    private void Start()
    {
        noreTime = false;

        if (BackButton != null)
        {
            // Clearing first keeps a single Close handler on the back button.
            BackButton.onClick.Clear();
            BackButton.onClick.Add(new EventDelegate(() =>
            {
                Close();
            }));
        }
    }

    private void Update()
    {
        Move();
    }

    public virtual void OnStart(UIManager manager)
    {
        uiManager = manager;
    }

    public virtual void Move()
    {

    }

    public virtual void OpenMove()
    {
        switch (openType)
        {
            case UIEnumSub.UI_OPEN_MOVE.OPEN_NORMAL:
                break;
            case UIEnumSub.UI_OPEN_MOVE.OPEN_L_R:
                break;
            case UIEnumSub.UI_OPEN_MOVE.OPEN_R_L:
                // Starts the panel 640 local units to the right, then tweens x back to 0 over 0.75
                // s with an elastic ease.
                Vector3 posR = this.transform.localPosition;
                posR.x = 640;
                this.transform.localPosition = posR;
                iTween.MoveTo(this.gameObject, iTween.Hash("x", 0, "time", 0.75f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true, "ignoretimescale", noreTime));
                break;
        }
    }

    public void open()
    {
        this.gameObject.SetActive(true);
        OpenMove();

        if (GameManager.getInstance().getScene() == GameManager.GAME_SCENE.STAGE_SELECT
            && type != UIEnum.UI_TYPE.UI_HOME)
        {
            RouteManager.GetInstance().SetInputStop(true);
        }
    }

    public virtual void Close()
    {
        if (OnClose != null)
        {
            OnClose();
        }

        if (GameManager.getInstance().getScene() == GameManager.GAME_SCENE.STAGE_SELECT)
        {
            PlayerManager.GetInstance().DisplayCharacter(true);

            // Input resumes after a 0.4 s timer here. The SetInputStop(false) below is reached
            // only when nothing else is open.
            RouteManager.GetInstance().SetInputStopTimer(0.4f);
            UI_HOME.main.UpdateHelp();

            List<UIBase> uiBases = UIManager.getInstance().GetUIs().FindAll(x => x.type != UIEnum.UI_TYPE.UI_HOME);

            // This object is still active until the last line, so it has to be excluded here;
            // without the x != this test, closing the last screen would never release the input
            // stop.
            List<UIBase> openUIBases = uiBases.FindAll(x => x.gameObject.activeSelf && x != this);

            if (openUIBases.Count == 0)
            {
                RouteManager.GetInstance().SetInputStop(false);
            }
        }

        this.gameObject.SetActive(false);
    }
}
