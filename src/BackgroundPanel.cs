/*
 * Drives the main menu panel: a five-tab bar, the start panel with its game-mode and reward
 * buttons, two cross-promotion slots, a share button, and the currency label. Initialize looks up
 * child objects and attaches tweens, and Awake derives the tab-bar geometry from a 1080-unit
 * width. Each tab handler moves the divider lines first, then the icons and scroll bar from the
 * line targets stored in m_lineVecPos, so those calls must run in that order. ResetPosition
 * returns the bar to five equal slots and brings the start panel back. The currency label is
 * re-read from WelvaBexRank at start, on enable, on the money event and after a rewarded video.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackgroundPanel : UIBase
{
    public GameObject Title_Lable;
    public GameObject Title_QQTYT;
    public GameObject LXTY_Btn;
    public UILabel JSKP_Btn;

    /// <summary>
    /// Shows the count of goods 1001 for AppStart.tdqq, written from every money refresh and from
    /// the rewarded-video callback.
    /// </summary>
    UILabel m_money;
    /// <summary>
    /// One-based index of the selected tab, from 1 (sign) to 5 (set); ResetPosition keeps the last
    /// value but hides the scroll bar.
    /// </summary>
    private int m_curTab = 1;
    /// <summary>
    /// Shared duration in seconds for every tween this panel creates.
    /// </summary>
    private float m_durationTime = 0.1f;
    private Transform m_uiScrollBarTr;
    private TweenPosition m_uiScrollBar;
    private UIButton m_signButton;
    private UIButton m_rankingButton;
    private UIButton m_skinButton;
    private UIButton m_helpButton;
    private UIButton m_setButton;
    private UIButton m_videoButton;
    private UIButton m_startrollButton;
    private UIButton m_startjumpButton;
    private Transform m_tabSelectMask;
    private TweenAlpha m_tabSelectMaskAnima;
    private GameObject m_startPanel;
    private List<Transform> m_lineList;
    private List<Vector3> m_lineVecPos;
    private List<TweenPosition> m_iconPosList;
    private List<TweenScale> m_iconScaleList;
    /// <summary>
    /// Target scale for the icon of the selected tab; all other icons tween back to Vector3.one.
    /// </summary>
    private Vector3 m_largeScale = new Vector3(1.2f, 1.2f, 1.2f);
    private Animator m_mainAnim;
    private double m_width;
    private double m_leftPosX;
    private double m_normalLineSpace;
    private double m_shouldMaxLineSpace;
    private double m_shouldMinLineSpace;
    /// <summary>
    /// True means the mask is treated as shown and the start panel hidden; it starts true so the
    /// first MaskHide, from ResetPosition, runs.
    /// </summary>
    private bool m_isClickTab = true;
    /// <summary>
    /// Toggle of the previously selected tab, deactivated when another tab is chosen.
    /// </summary>
    private CustomToggle m_lastTab;
    private MainTabPageSwitch m_MainTabPageSwitch;
    private UINameEnum m_curPageEnum;

    /// <summary>
    /// Runs the pending show callback once and clears it, then shows the second title object
    /// instead of the first.
    /// </summary>
    public override void Show(bool isResident,ShowCB showCB)
    {
        base.Show(isResident, showCB);
        if (m_showCB != null)
        {
            m_showCB();
            m_showCB = null;
        }
        Title_Lable.SetActive(false);
        Title_QQTYT.SetActive(true);
    }

    /// <summary>
    /// Shows the share button through a download of its icon when the SDK returns an icon path,
    /// otherwise hides it; also re-run after each promo click.
    /// </summary>
    void CheckSDKButtonStatus()
    {
        string iconPath = welvabex.LyGames.getWhShareIconPath();
        if (!string.IsNullOrEmpty(iconPath))
        {
            StartCoroutine(CheckSDKButtonCoroutine(videoShareBtn, iconPath));
        }
        else
        {
            Debug.Log("Can't get WhShareIconPath. Won't enable corresponding button.");
            videoShareBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Downloads the icon at url, waits until the request finishes, puts the texture on the
    /// button's UITexture, and activates the button if it is inactive.
    /// </summary>
    IEnumerator CheckSDKButtonCoroutine(UIButton button, string url)
    {
        WWW targetFile = new WWW(url);
        yield return new WaitUntil(() => targetFile.isDone);

        Texture2D iconTexture = targetFile.texture;
        // The texture is read before Dispose so it outlives the request.
        targetFile.Dispose();
        UITexture iconImage = button.GetComponent<UITexture>();
        iconImage.mainTexture = iconTexture;
        if (!button.gameObject.activeInHierarchy)
        {
            button.gameObject.SetActive(true);
            Debug.Log(button.name + " enabled.");
        }
    }

    UIButton videoShareBtn;

    /// <summary>
    /// Two parallel arrays: slot i holds the promo button and the promo data fetched with key i +
    /// 1, so "1" and "2".
    /// </summary>
    UIButton[] promoButtons;
    welvabex.PromoteAppData[] promotes;
    /// <summary>
    /// Wires the promo slots, share button, mode buttons and video button, then attaches position
    /// and scale tweens to the tab icons and the alpha tween to the mask.
    /// </summary>
    public override void Initialize()
    {
        promotes = new welvabex.PromoteAppData[2];
        promoButtons = new UIButton[2];

        Debug.Log("初始化");

        for (int i = 0; i < 2; i++)
        {
            promoButtons[i] = transform.Find("StartPanel/promoButton_" + i).GetComponent<UIButton>();
            // The cast with as yields null for a missing or mismatched result, which the checks
            // below treat as a failed fetch.
            promotes[i] = welvabex.LyGames.fetchPromotAppData((i + 1).ToString()) as welvabex.PromoteAppData;

            if (promotes[i] == null)
            {
                Debug.Log("获取产品互推失败");
            }
            if (promotes[i] != null)
            {
                // An exception in one slot is logged as a warning and the loop moves on to the
                // next slot.
                try {
                    string iconPath = promotes[i].getIconPath();
                    Debug.Log("图标路径  " + iconPath);
                    //如果图标路径为空则按钮不显示
                    if (promotes[i] != null && !string.IsNullOrEmpty(iconPath))
                    {
                        StartCoroutine(CheckSDKButtonCoroutine(promoButtons[i], iconPath));
                        promoButtons[i].gameObject.SetActive(true);
                        // Copies the loop counter so each click handler keeps its own slot; a
                        // lambda capturing i would see its final value of 2.
                        int _index = i;
                        promoButtons[_index].onClick.Add(new EventDelegate(() =>                                            {
                            Debug.Log("点击了按钮 " + _index);
                            Dictionary<string, string> eMap = new Dictionary<string, string>();
                            // After a successful open the slot is hidden, refetched and shown
                            // again only if the new data has a non-empty icon path; the analytics
                            // event records 1 or 0 either way.
                            bool open = promotes[_index].open();
                            if (open)
                            {
                                eMap.Add("success", "1");
                                //隐藏图标显示
                                promoButtons[_index].gameObject.SetActive(false);
                                //再次获取图标路径
                                promotes[_index] = (welvabex.PromoteAppData)welvabex.LyGames.fetchPromotAppData((_index + 1).ToString());
                                string path = promotes[_index] != null ? promotes[_index].getIconPath() : null;
                                if (promotes[_index] != null && !string.IsNullOrEmpty(path))
                                {
                                    promoButtons[_index].gameObject.SetActive(true);
                                    StartCoroutine(CheckSDKButtonCoroutine(promoButtons[_index], path));

                                }
                            }
                            else
                            {
                                eMap.Add("success", "0");
                            }
                            welvabex.LyAnalytics.eventNum("count_cpht", eMap);
                            CheckSDKButtonStatus();
                        }));                        
                        
                    }
                }
                catch (System.Exception e)
                {
                    Debug.LogWarning("过程出错  " + e);
                }

               
            }
        }


        videoShareBtn = transform.Find("StartPanel/videoShareBtn").GetComponent<UIButton>();
        // videoShareBtn is assigned here, after the promo loop, but promo handlers use it only
        // when clicked.
        videoShareBtn.onClick.Add(new EventDelegate(() =>
        {
            Dictionary<string, string> eMap = new Dictionary<string, string>();
            //如果打开成功
            bool success = welvabex.LyGames.openWhShare();
            if (success)
            {
                eMap.Add("success", "1");
            }
            else
            {
                eMap.Add("success", "0");
                welvabex.LyGames.showToast("此功能暂不支持");
            }
            welvabex.LyAnalytics.eventNum("count_whfx", eMap);
        }));

        m_startrollButton = transform.Find("StartPanel/startrollButton").GetComponent<UIButton>();
        m_startjumpButton = transform.Find("StartPanel/startjumpButton").GetComponent<UIButton>();
        m_videoButton = transform.Find("StartPanel/video").GetComponent<UIButton>();
        // The video button stays hidden and gets no handler unless an ad is ready at this moment;
        // the shown code does not check again later.
        m_videoButton.gameObject.SetActive(false);
        if (welvabex.LyAds.isAdReady(JumpConst.Ad_main_video))
        {
            m_videoButton.gameObject.SetActive(true);
            m_videoButton.onClick.Add(new EventDelegate(ShowVideoAd));
        }
        m_startPanel = transform.Find("StartPanel").gameObject;
        m_tabSelectMask = transform.Find("mask");
        m_tabSelectMaskAnima = m_tabSelectMask.gameObject.AddComponent<TweenAlpha>();
        m_tabSelectMaskAnima.duration = m_durationTime;
        m_uiScrollBarTr = transform.Find("TabList/tabbgline/fore");
        m_uiScrollBar = m_uiScrollBarTr.gameObject.AddComponent<TweenPosition>();
        m_signButton = transform.Find("TabList/tabButtonList/signButton/icon").GetComponent<UIButton>();
        m_rankingButton = transform.Find("TabList/tabButtonList/rankingButton/icon").GetComponent<UIButton>();
        m_skinButton = transform.Find("TabList/tabButtonList/skinButton/icon").GetComponent<UIButton>();
        m_helpButton = transform.Find("TabList/tabButtonList/helpButton/icon").GetComponent<UIButton>();
        m_setButton = transform.Find("TabList/tabButtonList/setButton/icon").GetComponent<UIButton>();
        m_iconPosList = new List<TweenPosition>
        {
            m_signButton.transform.parent.gameObject.AddComponent<TweenPosition>(),
            m_rankingButton.transform.parent.gameObject.AddComponent<TweenPosition>(),
            m_skinButton.transform.parent.gameObject.AddComponent<TweenPosition>(),
            m_helpButton.transform.parent.gameObject.AddComponent<TweenPosition>(),
            m_setButton.transform.parent.gameObject.AddComponent<TweenPosition>()
        };

        m_iconScaleList = new List<TweenScale>
        {
            m_signButton.transform.parent.gameObject.AddComponent<TweenScale>(),
            m_rankingButton.transform.parent.gameObject.AddComponent<TweenScale>(),
            m_skinButton.transform.parent.gameObject.AddComponent<TweenScale>(),
            m_helpButton.transform.parent.gameObject.AddComponent<TweenScale>(),
            m_setButton.transform.parent.gameObject.AddComponent<TweenScale>()
        };
        m_uiScrollBar.duration = m_durationTime;

        // Both tween lists hold five entries in the same button order, so one index covers both.
        for (int i = 0; i < m_iconPosList.Count; i++)
        {
            m_iconPosList[i].duration = m_durationTime;
            m_iconScaleList[i].duration = m_durationTime;
        }

        m_lineList = new List<Transform>();
        for (int i = 1; i <= 5; ++i)
        {
            m_lineList.Add(transform.Find(string.Format("{0}{1}{2}", "TabList/lineList/", i, "line")));
        }
        // Filled by InitTabPos with six x boundaries: the left edge, then the right end of each
        // line.
        m_lineVecPos = new List<Vector3>(6);

        m_money = transform.Find("StartPanel/Masonry/Num").GetComponent<UILabel>();
    }

    /// <summary>
    /// Plays the main rewarded video; a failed open shows a toast, and a rewarded close adds 10 of
    /// goods 1001 and reloads the label from the stored count.
    /// </summary>
    void ShowVideoAd()
    {
        welvabex.OpenAdResultCallback callback = (bool isSuccess) =>
        {
            if (!isSuccess)
            {
                welvabex.LyGames.showToast("暂无视频广告，请稍后在试!");
            }
        };
        welvabex.OnAdCloseCallback closeCB = (bool isReward) =>
        {
            if (isReward)
            {
                welvabex.LyAnalytics.eventNum(JumpConst.Umeng_video);
                welvabex.WelvaBexRank.addSelfGoods(AppStart.tdqq, 1001, 10, 0);
                m_money.text = welvabex.WelvaBexRank.getSelfGoods(AppStart.tdqq, 1001, 0).ToString();
                welvabex.LyGames.showToast("恭喜获得10个钻石");
            }
        };
        welvabex.LyAds.openAd(JumpConst.Ad_main_video, callback, closeCB);
    }

    /// <summary>
    /// Derives the bar layout: with width 1080, equal slots are 216, the left edge is -540, the
    /// selected slot is 270 and each other slot is (1080 - 270) / 4 = 202.5.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        m_width = 1080;
        m_normalLineSpace = m_width / 5;
        m_leftPosX = -(m_width / 2);
        m_shouldMaxLineSpace = m_width * 0.25;
        m_shouldMinLineSpace = (m_width - m_shouldMaxLineSpace) / 4;
        // Page offsets are one full width to the left and right.
        m_MainTabPageSwitch = new MainTabPageSwitch(new Vector3(-(float)m_width, 0, 0), new Vector3((float)m_width, 0, 0));
        InitTabPos(m_curTab);
        // Paired with the RemoveListener in OnDestroy.
        EventCenter.AddListener(EGameEvent.UIMAIN_GETMONRY, AddMoney);
    }

    /// <summary>
    /// Resets the tab bar before base.Start, starts the delayed auto-sign, reloads the currency
    /// label, logs the main-screen event and checks the share button.
    /// </summary>
    public override void Start()
    {
        ResetPosition();
        base.Start();
        StartCoroutine(AutoSign());        
        m_money.text = welvabex.WelvaBexRank.getSelfGoods(AppStart.tdqq, 1001, 0).ToString();
        #region 打点
        welvabex.LyAnalytics.eventNum("game_main");
        #endregion
        CheckSDKButtonStatus();
    }

    private void OnEnable()
    {
        m_money.text = welvabex.WelvaBexRank.getSelfGoods(AppStart.tdqq, 1001, 0).ToString();
    }

    /// <summary>
    /// On Android the back key opens the SDK exit dialog each time it is pressed.
    /// </summary>
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnGameExit();
            }
        }
    }

    public void OnGameExit()
    {
        // The application quits only when the user confirms in the dialog.
        welvabex.LyGames.openExitGame((bool isConfirmExit) =>
        {
            if (isConfirmExit)
            {
                Application.Quit();
            }
        });
    }

    /// <summary>
    /// Waits half a second, then opens the sign tab if the SDK reports a sign-in is needed.
    /// </summary>
    IEnumerator AutoSign()
    {
        yield return new WaitForSeconds(0.5f);

        if (welvabex.GameSign.isNeedSign(AppStart.tdqq))
        {
            OnsignToggleValueChange();
        }

    }
    /// <summary>
    /// Places the lines for the given tab and fills m_lineVecPos in order. With index 1 the
    /// boundaries are -540, -270, -67.5, 135, 337.5, 540: the selected slot is 270 wide and the
    /// rest 202.5, ending at the right edge.
    /// </summary>
    private void InitTabPos(int index)
    {
        Vector3 vec3Pos = new Vector3((float)m_leftPosX, m_lineList[0].localPosition.y, 0);
        m_lineVecPos.Insert(0, vec3Pos);
        for (int i = 0; i < m_lineList.Count; ++i)
        {
            if (i + 1 == index)
            {
                vec3Pos += new Vector3((float)m_shouldMaxLineSpace, 0, 0);
                m_lineList[i].localPosition = vec3Pos;
                m_lineVecPos.Insert(i + 1, vec3Pos);
                // Each line gets its own TweenPosition here, which LineMoveAnim later fetches with
                // GetComponent.
                var line = m_lineList[i].gameObject.AddComponent<TweenPosition>();
                line.duration = m_durationTime;
            }
            else
            {
                vec3Pos += new Vector3((float)m_shouldMinLineSpace, 0, 0);
                m_lineList[i].localPosition = vec3Pos;
                m_lineVecPos.Insert(i + 1, vec3Pos);
                var line = m_lineList[i].gameObject.AddComponent<TweenPosition>();
                line.duration = m_durationTime;
            }
        }
     
        // The scroll bar is as wide as a selected slot.
        m_uiScrollBarTr.GetComponent<UISprite>().width = (int)m_shouldMaxLineSpace;
    }

    /// <summary>
    /// Returns the bar to five equal slots with no icon enlarged and no toggle active, fades the
    /// mask out, shows the start panel and refreshes money; also runs on UIMAIN_TAB_NOSELECT.
    /// </summary>
    private void ResetPosition()
    {
        SetLineMoveAnim(m_curTab, true);
        SetIconMoveAnim();
        SetScrollBarMove(m_curTab);
        // Index 0 matches no tab, so every icon scales back to Vector3.one.
        SetIconScaleAnim(0);
        m_signButton.gameObject.GetComponent<CustomToggle>().SetNotActivity();
        m_rankingButton.gameObject.GetComponent<CustomToggle>().SetNotActivity();
        m_skinButton.gameObject.GetComponent<CustomToggle>().SetNotActivity();
        m_helpButton.gameObject.GetComponent<CustomToggle>().SetNotActivity();
        m_setButton.gameObject.GetComponent<CustomToggle>().SetNotActivity();
        MaskHide();
        AddMoney();
    }

    /// <summary>
    /// Fades the mask from 0 to 0.8 and hides the start panel; it does nothing while the flag says
    /// the mask is already shown, so repeated tab clicks do not restart the fade.
    /// </summary>
    private void MaskShow()
    {
        if (!m_isClickTab)
        {
            m_tabSelectMaskAnima.from = 0;
            m_tabSelectMaskAnima.to = 0.8f;
            m_tabSelectMaskAnima.enabled = true;
            m_tabSelectMaskAnima.ResetToBeginning();
            m_isClickTab = !m_isClickTab;
            m_startPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Reverse of MaskShow: fades 0.8 to 0 and shows the start panel, only when the flag says the
    /// mask is shown.
    /// </summary>
    private void MaskHide()
    {
        if (m_isClickTab)
        {
            m_tabSelectMaskAnima.from = 0.8f;
            m_tabSelectMaskAnima.to = 0;
            m_tabSelectMaskAnima.enabled = true;
            m_tabSelectMaskAnima.ResetToBeginning();
            m_isClickTab = !m_isClickTab;
            m_startPanel.SetActive(true);
        }
    }
    /// <summary>
    /// Walks right from the left edge adding one slot width per line, with 270 for the selected tab
    /// and 202.5 for the others, or 216 each when reset; with reset the lines end at -324, -108,
    /// 108, 324, 540.
    /// </summary>
    private void SetLineMoveAnim(int index, bool reset)
    {
        Vector3 vec3Pos = new Vector3((float)m_leftPosX, m_lineList[0].localPosition.y, 0);
        for (int i = 0; i < m_lineList.Count; ++i)
        {
            if (!reset)
            {
                if (i + 1 == index)
                {
                    vec3Pos += new Vector3((float)m_shouldMaxLineSpace, 0, 0);
                }
                else
                {
                    vec3Pos += new Vector3((float)m_shouldMinLineSpace, 0, 0);
                }
            }
            else
            {
                vec3Pos += new Vector3((float)m_normalLineSpace, 0, 0);
            }

            LineMoveAnim(vec3Pos, i, reset);
        }
    }

    /// <summary>
    /// Tweens one line from where it is now to pos and stores pos in m_lineVecPos[index + 1] at
    /// once, so icon and scroll-bar targets use the new layout before the tween ends.
    /// </summary>
    private void LineMoveAnim(Vector3 pos, int index, bool hide)
    {
        // A reset passes hide as true, which hides the scroll bar; a tab selection shows it.
        m_uiScrollBarTr.gameObject.SetActive(!hide);
        var tween = m_lineList[index].GetComponent<TweenPosition>();
        tween.from = m_lineList[index].localPosition;
        tween.to = pos;
        m_lineVecPos[index + 1] = pos;
        tween.enabled = true;
        tween.ResetToBeginning();
    }

    /// <summary>
    /// Moves each icon to the midpoint of its slot: icon i goes between boundaries i and i + 1, so
    /// with tab 1 selected icon 0 targets (-540 + -270) / 2 = -405.
    /// </summary>
    private void SetIconMoveAnim()
    {
        for (int i = 0; i < m_iconPosList.Count; ++i)
        {
            m_iconPosList[i].from = m_iconPosList[i].transform.localPosition;
            m_iconPosList[i].to = (new Vector3(m_lineVecPos[i].x, 0, 0) + new Vector3(m_lineVecPos[i + 1].x, 0, 0)) / 2;
            m_iconPosList[i].enabled = true;
            m_iconPosList[i].ResetToBeginning();
        }
    }

    /// <summary>
    /// Centers the bar under tab index at y -185, using boundaries index - 1 and index; an index of
    /// 0 or less snaps to the first slot without a tween.
    /// </summary>
    private void SetScrollBarMove(int index)
    {
        if (index <= 0)
        {
            m_uiScrollBarTr.localPosition = new Vector3((m_lineVecPos[0].x + m_lineVecPos[1].x) / 2, -185, 0);
            return;
        }

        if (m_iconPosList.Count > 0)
        {
            m_uiScrollBar.from = m_uiScrollBar.transform.localPosition;
            m_uiScrollBar.to = new Vector3((m_lineVecPos[index - 1].x + m_lineVecPos[index].x) / 2, -185, 0);
            m_uiScrollBar.enabled = true;
            m_uiScrollBar.ResetToBeginning();
        }
    }

    /// <summary>
    /// Tweens the icon of tab index to 1.2 and all others to 1; an index outside 1 to 5 shrinks all
    /// of them.
    /// </summary>
    private void SetIconScaleAnim(int index)
    {
        for (int i = 0; i < m_iconScaleList.Count; ++i)
        {
            m_iconScaleList[i].from = m_iconScaleList[i].transform.localScale;
            if (i + 1 == index)
            {
                m_iconScaleList[i].to = m_largeScale;
            }
            else
            {
                m_iconScaleList[i].to = Vector3.one;
            }
            m_iconScaleList[i].enabled = true;
            m_iconScaleList[i].ResetToBeginning();
        }
    }

    /// <summary>
    /// Hooks the five tab icons and both game-mode buttons, and subscribes ResetPosition to the
    /// no-selection event.
    /// </summary>
    public override void RegistEvent()
    {
        m_signButton.onClick.Add(new EventDelegate(OnsignToggleValueChange));
        m_rankingButton.onClick.Add(new EventDelegate(OnrankToggleValueChange));
        m_skinButton.onClick.Add(new EventDelegate(OnskinToggleValueChange));
        m_helpButton.onClick.Add(new EventDelegate(OnhelpToggleValueChange));
        m_setButton.onClick.Add(new EventDelegate(OnsetToggleValueChange));

        m_startjumpButton.onClick.Add(new EventDelegate(() =>
        {
            // The banner ad and its analytics run only when AppStart.isOpenSkd is set; the scene
            // switch happens in both cases.
            if (AppStart.isOpenSkd)
            {
                #region 广告
                welvabex.OpenAdResultCallback callback = (bool isSuccess) =>
                {
                    if (isSuccess)
                    {
                        welvabex.LyAnalytics.eventNum("helix_banner");
                    }
                };
                welvabex.LyAds.openAd("banner", callback);
                welvabex.LyAnalytics.eventNum("count_helix_mode");
                #endregion
            }

            // The scene load and the destruction of all UI wait for the CameraMask show callback.
            MonoSingleton<UIManager>.GetInstance.ShowUI(UINameEnum.CameraMask, true, () =>
            {
                SceneManager.LoadScene("JumpyBallScene");
                MonoSingleton<UIManager>.GetInstance.DestroyAll();
            });
        }));

        m_startrollButton.onClick.Add(new EventDelegate(() =>
        {
            if (AppStart.isOpenSkd)
            {
                #region 打点
                welvabex.LyAnalytics.eventNum("count_rush_mode");
                #endregion
            }

            // Unlike the other mode, all UI is destroyed first and the loading panel is shown with
            // the target scene name.
            MonoSingleton<UIManager>.GetInstance.DestroyAll();
            MonoSingleton<UIManager>.GetInstance.ShowUI(UINameEnum.LoadingPanel, false, null, "RushScene");
        }));

        EventCenter.AddListener(EGameEvent.UIMAIN_TAB_NOSELECT, ResetPosition);
    }

    /// <summary>
    /// Each tab handler follows the same steps: switch pages, record the new page and tab, move
    /// lines, then icons, scale, scroll bar, show the mask and swap the active toggle.
    /// </summary>
    public void OnsignToggleValueChange()
    {
        // The last argument is true when the previous tab index is lower than this tab's; it is
        // read before m_curTab changes.
        m_MainTabPageSwitch.SwitchPage(m_curPageEnum, UINameEnum.SignPanel, m_durationTime, m_curTab < 1);
        m_curPageEnum = UINameEnum.SignPanel;
        m_curTab = 1;
        SetLineMoveAnim(m_curTab, false);
        SetIconMoveAnim();
        SetIconScaleAnim(m_curTab);
        SetScrollBarMove(m_curTab);
        MaskShow();
        m_signButton.GetComponent<CustomToggle>().SetActivity();
        if (m_lastTab != null)
        {
            m_lastTab.SetNotActivity();
        }
        m_lastTab = m_signButton.GetComponent<CustomToggle>();
    }

    public void OnrankToggleValueChange()
    {
        m_MainTabPageSwitch.SwitchPage(m_curPageEnum, UINameEnum.RankingsPanel, m_durationTime, m_curTab < 2);
        m_curPageEnum = UINameEnum.RankingsPanel;
        m_curTab = 2;
        SetLineMoveAnim(m_curTab, false);
        SetIconMoveAnim();
        SetIconScaleAnim(m_curTab);
        SetScrollBarMove(m_curTab);
        MaskShow();
        m_rankingButton.GetComponent<CustomToggle>().SetActivity();
        if (m_lastTab != null)
        {
            m_lastTab.SetNotActivity();
        }
        m_lastTab = m_rankingButton.GetComponent<CustomToggle>();
    }

    public void OnskinToggleValueChange()
    {
        m_MainTabPageSwitch.SwitchPage(m_curPageEnum, UINameEnum.SkinPanel, m_durationTime, m_curTab < 3);
        m_curPageEnum = UINameEnum.SkinPanel;
        m_curTab = 3;
        SetLineMoveAnim(m_curTab, false);
        SetIconMoveAnim();
        SetIconScaleAnim(m_curTab);
        SetScrollBarMove(m_curTab);
        MaskShow();
        m_skinButton.GetComponent<CustomToggle>().SetActivity();
        if (m_lastTab != null)
        {
            m_lastTab.SetNotActivity();
        }
        m_lastTab = m_skinButton.GetComponent<CustomToggle>();
    }

    public void OnhelpToggleValueChange()
    {
        m_MainTabPageSwitch.SwitchPage(m_curPageEnum, UINameEnum.HelpPanel, m_durationTime, m_curTab < 4);
        m_curPageEnum = UINameEnum.HelpPanel;
        m_curTab = 4;
        SetLineMoveAnim(m_curTab, false);
        SetIconMoveAnim();
        SetIconScaleAnim(m_curTab);
        SetScrollBarMove(m_curTab);
        MaskShow();
        m_helpButton.GetComponent<CustomToggle>().SetActivity();
        if (m_lastTab != null)
        {
            m_lastTab.SetNotActivity();
        }
        m_lastTab = m_helpButton.GetComponent<CustomToggle>();
    }

    public void OnsetToggleValueChange()
    {
        m_MainTabPageSwitch.SwitchPage(m_curPageEnum, UINameEnum.SettingPanel, m_durationTime, m_curTab < 5);
        m_curPageEnum = UINameEnum.SettingPanel;
        m_curTab = 5;
        SetLineMoveAnim(m_curTab, false);
        SetIconMoveAnim();
        SetIconScaleAnim(m_curTab);
        SetScrollBarMove(m_curTab);
        MaskShow();
        m_setButton.GetComponent<CustomToggle>().SetActivity();
        if (m_lastTab != null)
        {
            m_lastTab.SetNotActivity();
        }
        m_lastTab = m_setButton.GetComponent<CustomToggle>();
    }

    /// <summary>
    /// Removes both EventCenter listeners added in Awake and RegistEvent.
    /// </summary>
    private void OnDestroy()
    {
        EventCenter.RemoveListener(EGameEvent.UIMAIN_TAB_NOSELECT, ResetPosition);
        EventCenter.RemoveListener(EGameEvent.UIMAIN_GETMONRY, AddMoney);
    }

    /// <summary>
    /// Skips the refresh while a RushGameControl instance exists and is running; otherwise reloads
    /// the count of goods 1001.
    /// </summary>
    private void AddMoney()
    {
        if (RushGameControl.inistace != null && RushGameControl.inistace.IsRun == true)
        {
            return;
        }

        m_money.text = welvabex.WelvaBexRank.getSelfGoods(AppStart.tdqq, 1001, 0).ToString();


    }

    /// <summary>
    /// Does nothing; listener removal happens in OnDestroy.
    /// </summary>
    public override void UnInitialize()
    {

    }

    public override void UnRegistEvent()
    {

    }
}
