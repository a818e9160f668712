/*
 * Tests for the main menu that drive it as the host would, through a simulated player loop. Each
 * test calls Open to rebuild the first scene with chosen SdkSettings, clicks or broadcasts events,
 * and then reads the UI tree under BackgroundPanel and the console output captured since that
 * Open. The diamond balance is read and written through WelvaBexRank with AppStart.tdqq, item 1001
 * and slot 0.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using welvabex;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Holds console output written since the most recent Open; Open swaps in a fresh writer, so
    /// Logged counts only lines from the current menu session.
    /// </summary>
    private StringWriter m_log = new StringWriter();

    // Starts the first scene anew as the host does (a GameObject with AppStart) and runs one second of frames.
    private Transform Open(SdkSettings settings)
    {
        // Tearing down every UI first means panels from an earlier Open cannot survive, which the
        // SignPanel null check depends on.
        MonoSingleton<UIManager>.GetInstance.DestroyAll();
        SceneManager.LoadScene("Main");
        // Settings and the SDK flag are set before AppStart is created so that its startup reads
        // them; LinuxPlayer keeps the back key from raising the exit dialog unless a test switches
        // to Android.
        SdkSettings.current = settings;
        AppStart.isOpenSkd = true;
        Application.platform = RuntimePlatform.LinuxPlayer;
        m_log = new StringWriter();
        System.Console.SetOut(m_log);
        new GameObject("AppStart").AddComponent<AppStart>();
        PlayerLoop.Run(60);
        return MonoSingleton<UIManager>.GetInstance.transform.Find("BackgroundPanel");
    }

    /// <summary>
    /// Sends OnClick to the child at path and then runs 60 frames so slides and fades can settle
    /// before asserts.
    /// </summary>
    private static void Click(Transform panel, string path)
    {
        panel.Find(path).gameObject.SendMessage("OnClick");
        PlayerLoop.Run(60);
    }

    /// <summary>
    /// Counts the captured output lines that contain text, which makes repeated logging visible,
    /// not just presence.
    /// </summary>
    private int Logged(string text)
    {
        return m_log.ToString().Split('\n').Count(line => line.Contains(text));
    }

    private static bool Active(Transform panel, string path)
    {
        return panel.Find(path).gameObject.activeSelf;
    }

    private static string Diamonds(Transform panel)
    {
        return panel.Find("StartPanel/Masonry/Num").GetComponent<UILabel>().text;
    }

    private static Transform Tab(Transform panel, string tab)
    {
        return panel.Find("TabList/tabButtonList/" + tab + "Button");
    }

    private static string Sprite(Transform panel, string tab)
    {
        return Tab(panel, tab).Find("icon").GetComponent<UISprite>().spriteName;
    }

    private static float[] Lines(Transform panel)
    {
        return Enumerable.Range(1, 5).Select(i => panel.Find("TabList/lineList/" + i + "line").localPosition.x).ToArray();
    }

    /// <summary>
    /// A page at x 0 is the one in view; the tests expect pages before the chosen tab at -1080 and
    /// pages after it at 1080.
    /// </summary>
    private static float Page(UINameEnum page)
    {
        return MonoSingleton<UIManager>.GetInstance.GetUI(page).transform.localPosition.x;
    }

    /// <summary>
    /// Returns the label texture's raw bytes so tests can compare them with the icon file's bytes.
    /// </summary>
    private static byte[] Texture(Transform panel, string path)
    {
        return ((Texture2D)panel.Find(path).GetComponent<UITexture>().mainTexture).GetRawTextureData();
    }

    private static string Icon(string text)
    {
        // Writes text into a new temp file and returns its path for use as an icon.
        string path = Path.GetTempFileName();
        File.WriteAllText(path, text);
        return path;
    }

    private static void AssertEvenLayout(Transform panel)
    {
        // The even strip has every gap at 216: -324 to -108, and so on up to 540.
        Assert.Equal(new[] { -324f, -108f, 108f, 324f, 540f }, Lines(panel));
        Assert.False(Active(panel, "TabList/tabbgline/fore"));
        Assert.True(Active(panel, "StartPanel"));
        Assert.Equal(0f, panel.Find("mask").GetComponent<UISprite>().alpha);
        foreach (string tab in new[] { "sign", "ranking", "skin", "help", "set" })
        {
            Assert.Equal(1f, Tab(panel, tab).localScale.x);
            Assert.Equal(tab, Sprite(panel, tab));
        }
    }

    [Fact]
    public void MenuOpensWithTitleDiamondsAndEvenStrip()
    {
        // Adding 3 before Open checks that the label shows the balance as stored at startup.
        WelvaBexRank.addSelfGoods(AppStart.tdqq, 1001, 3, 0);
        Transform panel = Open(new SdkSettings());
        Assert.False(Active(panel, "Title_Lable"));
        Assert.True(Active(panel, "Title_QQTYT"));
        Assert.Equal(WelvaBexRank.getSelfGoods(AppStart.tdqq, 1001, 0).ToString(), Diamonds(panel));
        Assert.Equal(1, Logged("event game_main"));
        AssertEvenLayout(panel);
    }

    [Fact]
    public void TabSlidesItsPageInWidensItsSpaceAndHighlightsItsIcon()
    {
        Transform panel = Open(new SdkSettings());
        Click(panel, "TabList/tabButtonList/rankingButton/icon");
        // With ranking chosen, its gap widens to 270 (-337.5 to -67.5) while every other gap
        // shrinks to 202.5.
        Assert.Equal(new[] { -337.5f, -67.5f, 135f, 337.5f, 540f }, Lines(panel));
        Assert.Equal(1.2f, Tab(panel, "ranking").localScale.x);
        Assert.Equal(1f, Tab(panel, "sign").localScale.x);
        Assert.Equal("ranking_selected", Sprite(panel, "ranking"));
        Transform bar = panel.Find("TabList/tabbgline/fore");
        Assert.True(bar.gameObject.activeSelf);
        // The bar sits at the middle of the ranking gap: (-337.5 + -67.5) / 2 = -202.5.
        Assert.Equal(-202.5f, bar.localPosition.x);
        Assert.Equal(-185f, bar.localPosition.y);
        Assert.Equal(0.8f, panel.Find("mask").GetComponent<UISprite>().alpha);
        Assert.False(Active(panel, "StartPanel"));
        Assert.Equal(0f, Page(UINameEnum.RankingsPanel));

        // Choosing set moves ranking, an earlier tab, off to -1080 and puts its icon back to the
        // plain sprite.
        Click(panel, "TabList/tabButtonList/setButton/icon");
        Assert.Equal(0f, Page(UINameEnum.SettingPanel));
        Assert.Equal(-1080f, Page(UINameEnum.RankingsPanel));
        Assert.Equal("ranking", Sprite(panel, "ranking"));

        // Choosing sign moves set, a later tab, off to +1080.
        Click(panel, "TabList/tabButtonList/signButton/icon");
        Assert.Equal(0f, Page(UINameEnum.SignPanel));
        Assert.Equal(1080f, Page(UINameEnum.SettingPanel));
    }

    [Fact]
    public void NoSelectEventPutsTheStripBack()
    {
        Transform panel = Open(new SdkSettings());
        Click(panel, "TabList/tabButtonList/skinButton/icon");
        // After a skin tab is chosen, this event must restore the even strip, the hidden bar, the
        // clear mask and the start panel.
        EventCenter.Broadcast(EGameEvent.UIMAIN_TAB_NOSELECT);
        PlayerLoop.Run(60);
        AssertEvenLayout(panel);
    }

    [Fact]
    public void SignTabOpensByItselfOnlyWhenSignIsNeeded()
    {
        // With needSign the sign page is already in view after Open, with no click.
        Transform panel = Open(new SdkSettings { needSign = true });
        Assert.Equal(0f, Page(UINameEnum.SignPanel));
        Assert.Equal("sign_selected", Sprite(panel, "sign"));

        Open(new SdkSettings());
        Assert.Null(MonoSingleton<UIManager>.GetInstance.GetUI(UINameEnum.SignPanel));
    }

    [Fact]
    public void DiamondsRefreshOnEventUnlessARushGameRuns()
    {
        Transform panel = Open(new SdkSettings());
        // The 7 diamonds are stored after Open, so the label still shows the old count until a
        // refresh.
        WelvaBexRank.addSelfGoods(AppStart.tdqq, 1001, 7, 0);
        string stored = WelvaBexRank.getSelfGoods(AppStart.tdqq, 1001, 0).ToString();
        RushGameControl rush = new GameObject("Rush").AddComponent<RushGameControl>();
        // While a rush game runs, the refresh event must leave the label unchanged.
        rush.IsRun = true;
        EventCenter.Broadcast(EGameEvent.UIMAIN_GETMONRY);
        Assert.NotEqual(stored, Diamonds(panel));

        rush.IsRun = false;
        EventCenter.Broadcast(EGameEvent.UIMAIN_GETMONRY);
        Assert.Equal(stored, Diamonds(panel));
    }

    [Fact]
    public void VideoClickOpensOneAdAndGivesTenDiamonds()
    {
        Transform panel = Open(new SdkSettings { adReady = true });
        int before = WelvaBexRank.getSelfGoods(AppStart.tdqq, 1001, 0);
        Assert.True(Active(panel, "StartPanel/video"));
        Click(panel, "StartPanel/video");
        // One click must raise the stored balance by exactly 10, update the label to match, and
        // log one ad, one event and one toast.
        Assert.Equal(before + 10, WelvaBexRank.getSelfGoods(AppStart.tdqq, 1001, 0));
        Assert.Equal((before + 10).ToString(), Diamonds(panel));
        Assert.Equal(1, Logged("ad " + JumpConst.Ad_main_video));
        Assert.Equal(1, Logged("event " + JumpConst.Umeng_video));
        Assert.Equal(1, Logged("toast: "));
    }

    [Fact]
    public void VideoGivesNothingWhenNotReadyFailedOrNotRewarded()
    {
        Assert.False(Active(Open(new SdkSettings()), "StartPanel/video"));
        int before = WelvaBexRank.getSelfGoods(AppStart.tdqq, 1001, 0);

        // Each Open resets the log, so each toast count covers only its own session: a toast when
        // the ad fails to open, and none when it opens without a reward.
        Click(Open(new SdkSettings { adReady = true, adOpens = false }), "StartPanel/video");
        Assert.Equal(1, Logged("toast: "));

        Click(Open(new SdkSettings { adReady = true, adRewarded = false }), "StartPanel/video");
        Assert.Equal(0, Logged("toast: "));
        // Across all three cases the balance must stay unchanged.
        Assert.Equal(before, WelvaBexRank.getSelfGoods(AppStart.tdqq, 1001, 0));
    }

    [Fact]
    public void PromoShowsIconOpensAppAndFetchesTheSlotAgain()
    {
        string first = Icon("first icon"), next = Icon("next");
        // Key "1" feeds promoButton_0 with a queue of two icons; no key "2" is given, so
        // promoButton_1 stays hidden.
        Transform panel = Open(new SdkSettings { promoApps = { ["1"] = new List<string> { first, next } } });
        Assert.True(Active(panel, "StartPanel/promoButton_0"));
        Assert.Equal(File.ReadAllBytes(first), Texture(panel, "StartPanel/promoButton_0"));
        Assert.False(Active(panel, "StartPanel/promoButton_1"));

        // A click that opens the app logs success=1 and fetches the slot again, which shows the
        // next icon.
        Click(panel, "StartPanel/promoButton_0");
        Assert.Equal(1, Logged("event count_cpht success=1"));
        Assert.Equal(File.ReadAllBytes(next), Texture(panel, "StartPanel/promoButton_0"));

        // With the queue used up, the next fetch hides the button.
        Click(panel, "StartPanel/promoButton_0");
        Assert.False(Active(panel, "StartPanel/promoButton_0"));
    }

    [Fact]
    public void PromoWithoutIconStaysHiddenAndFailedOpenLogsZero()
    {
        // Key "2" gets an empty path, so promoButton_1 must stay hidden; with appOpens off the
        // click logs success=0 and promoButton_0 stays shown.
        Transform panel = Open(new SdkSettings { appOpens = false, promoApps = { ["1"] = new List<string> { Icon("icon") }, ["2"] = new List<string> { "" } } });
        Assert.False(Active(panel, "StartPanel/promoButton_1"));
        Click(panel, "StartPanel/promoButton_0");
        Assert.Equal(1, Logged("event count_cpht success=0"));
        Assert.True(Active(panel, "StartPanel/promoButton_0"));
    }

    [Fact]
    public void ShareShowsIconAndLogsWhetherItOpened()
    {
        string icon = Icon("share icon");
        Transform panel = Open(new SdkSettings { shareIconPath = icon });
        Assert.Equal(File.ReadAllBytes(icon), Texture(panel, "StartPanel/videoShareBtn"));
        Click(panel, "StartPanel/videoShareBtn");
        Assert.Equal(1, Logged("event count_whfx success=1"));

        // A share that fails to open logs success=0 and one toast; with no shareIconPath the
        // button is hidden.
        Click(Open(new SdkSettings { shareIconPath = icon, shareOpens = false }), "StartPanel/videoShareBtn");
        Assert.Equal(1, Logged("event count_whfx success=0"));
        Assert.Equal(1, Logged("toast: "));

        Assert.False(Active(Open(new SdkSettings()), "StartPanel/videoShareBtn"));
    }

    [Fact]
    public void JumpModeShowsBannerThenLoadsJumpSceneWithoutUI()
    {
        Click(Open(new SdkSettings()), "StartPanel/startjumpButton");
        Assert.Equal(1, Logged("event count_helix_mode"));
        Assert.Equal(1, Logged("event helix_banner"));
        Assert.Equal("JumpyBallScene", SceneManager.GetActiveScene().name);
        // The jump scene must load with no UIBase left at all.
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<UIBase>());
    }

    [Fact]
    public void RushModeDestroysMenuAndLoadingPanelLoadsRushScene()
    {
        Click(Open(new SdkSettings()), "StartPanel/startrollButton");
        Assert.Equal(1, Logged("event count_rush_mode"));
        // In rush mode the loading panel must be the only UIBase left.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<UIBase>().OfType<LoadingPanel>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<UIBase>());
        Assert.Equal("RushScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WithSdkOffModesSendNothingAndStillLoad()
    {
        foreach (string[] mode in new[] { new[] { "startjumpButton", "JumpyBallScene" }, new[] { "startrollButton", "RushScene" } })
        {
            Transform panel = Open(new SdkSettings());
            // The SDK flag is turned off after Open but before the click, so startup still logs;
            // only the mode click must send no ad or mode event.
            AppStart.isOpenSkd = false;
            Click(panel, "StartPanel/" + mode[0]);
            Assert.Equal(mode[1], SceneManager.GetActiveScene().name);
            Assert.Equal(0, Logged("ad ") + Logged("_mode"));
        }
    }

    [Fact]
    public void BackKeyOnAndroidQuitsOnlyWhenExitIsConfirmed()
    {
        Open(new SdkSettings());
        bool quit = false;
        Application.quitting += () => quit = true;
        // On the LinuxPlayer platform set by Open, Escape must not show the exit dialog.
        Input.PressKey(KeyCode.Escape);
        PlayerLoop.Run(1);
        Assert.Equal(0, Logged("exit dialog"));

        // On Android, Escape shows the dialog but does not quit until exitConfirmed is set.
        Application.platform = RuntimePlatform.Android;
        Input.PressKey(KeyCode.Escape);
        PlayerLoop.Run(1);
        Assert.Equal(1, Logged("exit dialog"));
        Assert.False(quit);

        SdkSettings.current.exitConfirmed = true;
        Input.PressKey(KeyCode.Escape);
        PlayerLoop.Run(1);
        Assert.True(quit);
    }
}
