/*
 * Tests for the main-menu scripts. Each test builds its objects under an inactive root from
 * SceneTest, activates that root, steps Host frames and then checks UI state, PlayerPrefs and the
 * static data classes. A scene that a test loads is registered in Host.Scenes as a builder, and
 * Application.LoadLevel runs that builder. Clicks send OnPress and then OnClick. Stored data
 * starts empty, so a fresh player has 2000 gold and 0 diamonds, and the worked amounts below start
 * from those.
 */
using System;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>Jobs of the main menu ("Config").</summary>
public class MenuTests : SceneTest
{
    /// <summary>
    /// Local date in the same yyyyMMdd form as the daily record's LastDate, so a record written
    /// during the test compares equal.
    /// </summary>
    static string Today { get { return DateTime.Now.ToString("yyyyMMdd"); } }

    [Fact]
    public void SettingsSwitchMusicAndSoundAndOneMusicPlayerLivesAcrossScenes()
    {
        // The Config builder fills this in, so the test can click the button after the scene has
        // loaded.
        SettingButton setting = null;
        Host.Scenes["Config"] = () =>
        {
            var root = Root("UI Root (2D)");
            Obj(root, "Music", typeof(LoadBgMusic));
            setting = Button<SettingButton>(root, "Camera/Anchor/Panel/Setting", "common_setting");
            var dialogue = new GameObject("SettingDialogue");
            // The dialogue acts as a template: clicking Setting is expected to produce
            // "SettingDialogue(Clone)" under Panel, which is where the test finds the toggle.
            Button<SettingSound>(dialogue, "Music").Music = true;
            Button<SettingSound>(dialogue, "Sound").Sound = true;
            setting.DialoguePanel = dialogue;
            root.SetActive(true);
        };
        Application.LoadLevel("Config");
        // One frame lets the menu objects wake, and the LoadBgMusic object is then expected to
        // have put the tagged music object in the scene and started it.
        Host.Frame();
        GameObject music = GameObject.FindGameObjectWithTag("BackGroundMusic");
        Assert.Equal("BackGroundMusic", music.name);
        Assert.True(music.GetComponent<AudioSource>().isPlaying);

        Click(setting);
        Host.Frame();
        GameObject toggle = GameObject.Find("Panel/SettingDialogue(Clone)/Music");
        Assert.Equal("set_close", toggle.GetComponentInChildren<UISprite>().spriteName);
        Click(toggle.transform);
        // The frames give the player time to stop. The choice is also stored as 0, and the read
        // uses 1 as its default so that a missing key would fail the check. The toggle sprite
        // flips from "set_close" to "set_open".
        Host.Frame(5);
        Assert.False(DSetting.MusicOpen);
        Assert.Equal(0, PlayerPrefs.GetInt(DSetting.MusicKey, 1));
        Assert.Equal("set_open", toggle.GetComponentInChildren<UISprite>().spriteName);
        Assert.False(music.GetComponent<AudioSource>().isPlaying);

        Click(GameObject.Find("Panel/SettingDialogue(Clone)/Sound").transform);
        Assert.False(DSetting.SoundOpen);
        // Turning sound off takes effect at once, without a frame, and sets NGUI's global sound
        // volume to 0.
        Assert.Equal(0, NGUITools.soundVolume);

        Application.LoadLevel("Config");
        Host.Frame();
        // Reloading Config must keep the very same music object, and switching MusicOpen back on
        // restarts it within a few frames.
        Assert.Same(music, GameObject.FindGameObjectWithTag("BackGroundMusic"));
        DSetting.MusicOpen = true;
        Host.Frame(5);
        Assert.True(music.GetComponent<AudioSource>().isPlaying);

        var copies = new System.Collections.Generic.List<GameObject>();
        // Each load of SelectLeve instantiates another copy of the music prefab. Both copies must
        // be destroyed after their first frame while the original survives, so only one player
        // exists across scenes. Unity's bool conversion of a GameObject is false once it has been
        // destroyed.
        Host.Scenes["SelectLeve"] = () => copies.Add(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UIRes/BackGroundMusic")) as GameObject);
        Application.LoadLevel("SelectLeve");
        Host.Frame();
        Application.LoadLevel("SelectLeve");
        Host.Frame();
        Assert.True(music);
        Assert.False(copies[0] || copies[1]);
    }

    [Fact]
    public void MusicInTheLevelIsDroppedWhenMusicIsOffAndStopsForGood()
    {
        // Music is switched off before the level's BackGroundMusic wakes with OnLeve set, so the
        // sibling music object is expected to be removed.
        DSetting.MusicOpen = false;
        var root = Root("BackgroundMusic");
        Obj(root, "BackgroundMusic", typeof(AudioSource));
        var level = Obj(root, "BackgroundMusic", typeof(BackGroundMusic)).GetComponent<BackGroundMusic>();
        level.OnLeve = true;
        root.SetActive(true);
        Host.Frame();
        Assert.Null(GameObject.Find("BackgroundMusic/BackgroundMusic"));

        DSetting.MusicOpen = true;
        // A copy made from the menu prefab plays while music is on, and setting IsStop must
        // silence it within a few frames.
        GameObject menu = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UIRes/BackGroundMusic")) as GameObject;
        Host.Frame(5);
        Assert.True(menu.GetComponent<AudioSource>().isPlaying);
        menu.GetComponent<BackGroundMusic>().IsStop = true;
        Host.Frame(5);
        Assert.False(menu.GetComponent<AudioSource>().isPlaying);
    }

    /// <summary>
    /// Returns the daily dialogue clone, or null when ShowDaily chose not to show it, as on a
    /// second visit on the same day.
    /// </summary>
    static GameObject OpenDaily()
    {
        var root = Root("Panel");
        Obj(root, "Daily", typeof(ShowDaily));
        root.SetActive(true);
        Host.Frame();
        return GameObject.Find("Daily/DailyDialogue(Clone)");
    }

    [Fact]
    public void TheFirstDailyRewardListsFourDaysAndCreditsTheFirst()
    {
        GameObject dialogue = OpenDaily();
        Transform items = dialogue.transform.Find("DailyContent/ItemPanel");
        // A fresh player sees days 1 to 4 paying 300, 400, 600 and 900 gold, and only the fourth
        // item carries the DailyBox sprite.
        Assert.Equal(new[] { "1", "2", "3", "4" }, items.Cast<Transform>().Select(t => t.Find("DayLabel").GetComponent<UILabel>().text));
        Assert.Equal(new[] { "300", "400", "600", "900" }, items.Cast<Transform>().Select(t => t.Find("GoldLabel").GetComponent<UILabel>().text));
        Assert.Equal("DailyBox", items.GetChild(3).Find("Box").GetComponent<UISprite>().spriteName);
        Assert.NotEqual("DailyBox", items.GetChild(0).Find("Box").GetComponent<UISprite>().spriteName);

        Click(dialogue.transform.Find("DailyContent/GetDaily"));
        Host.Frame();
        Assert.Null(GameObject.Find("Daily/DailyDialogue(Clone)"));
        Dplayer.LoadPlayerData();
        // Gold is reloaded from storage to prove it was saved: 2000 + 300 for day 1 = 2300.
        Assert.Equal(2300, Dplayer.PlayerLocalData.GoldCoin);
        LastDay record = JsonMapper.ToObject<LastDay>(PlayerPrefs.GetString("Daily000"));
        // The "Daily000" record moves on to day 2 and is stamped with today's date, so after
        // Host.Clear a new OpenDaily on the same date gets no dialogue.
        Assert.Equal(2, record.DayCount);
        Assert.Equal(Today, record.LastDate);

        Host.Clear();
        Assert.Null(OpenDaily());
    }

    [Fact]
    public void AnEarlierDateOpensTheNextDaysReward()
    {
        // A past LastDate with DayCount 2 makes the list start at day 2 and pay 400. Claiming it
        // moves DayCount to 3, checked straight after the click without a frame.
        PlayerPrefs.SetString("Daily000", JsonMapper.ToJson(new LastDay { LastDate = "20200101", DayCount = 2 }));
        GameObject dialogue = OpenDaily();
        Transform items = dialogue.transform.Find("DailyContent/ItemPanel");
        Assert.Equal(new[] { "2", "3", "4", "5" }, items.Cast<Transform>().Select(t => t.Find("DayLabel").GetComponent<UILabel>().text));
        Assert.Equal(400, dialogue.transform.Find("DailyContent/GetDaily").GetComponent<GetDaily>().GetGloldCount);
        Click(dialogue.transform.Find("DailyContent/GetDaily"));
        Assert.Equal(3, JsonMapper.ToObject<LastDay>(PlayerPrefs.GetString("Daily000")).DayCount);
    }

    /// <summary>
    /// Father is set to the root, which is where the JobDialogue clone appears. The two frames let
    /// the dialogue open by itself when a reward is waiting, and with click true the button is also
    /// clicked, which opens it anyway.
    /// </summary>
    static GameObject JobMenu(bool click)
    {
        var root = Root("Panel");
        var show = Obj(root, "DailyJob", typeof(DailyJobShow));
        Sprite(root, "DailyJob/Background", "daily_job");
        show.GetComponent<DailyJobShow>().Father = root.transform;
        root.SetActive(true);
        Host.Frame(2);
        if (click) { Click(show.transform); Host.Frame(); }
        return GameObject.Find("Panel/JobDialogue(Clone)");
    }

    [Fact]
    public void KillsCountTowardTasksAndAReachedTaskPaysOnce()
    {
        // 21 kills in all: the first task counts every zombie kind (21/20) and the second counts
        // only fast ones (1/10). The kills are saved with SavaJobArchive before the menu reads
        // them.
        for (int i = 0; i < 20; i++) DJob.UpdateJobData("zombie_normal");
        DJob.UpdateJobData("zombie_fast");
        DJob.SavaJobArchive();

        GameObject dialogue = JobMenu(false);
        Transform all = dialogue.transform.Find("JobItem0"), fast = dialogue.transform.Find("JobItem1");
        Assert.Equal("消灭僵尸20个", all.Find("Label1").GetComponent<UILabel>().text);
        Assert.Equal("21/20", all.Find("Label3").GetComponent<UILabel>().text);
        Assert.Equal("500", all.Find("Reward/RewardLabel").GetComponent<UILabel>().text);
        Assert.Equal("1/10", fast.Find("Label3").GetComponent<UILabel>().text);
        // The unfinished task shows the gray button, and clicking it below pays nothing.
        Assert.Equal("GetDaily_gray", fast.Find("CompleteButton").GetComponentInChildren<UISprite>().spriteName);
        Assert.Equal("diamond", dialogue.transform.Find("JobItem2/Reward/IconSprite").GetComponent<UISprite>().spriteName);

        Click(fast.Find("CompleteButton"));
        // Clicking the reached task twice pays 500 only once: 2000 + 500 = 2500, and IsEnd
        // appears. Reloading proves the gold was saved.
        Click(all.Find("CompleteButton"));
        Click(all.Find("CompleteButton"));
        Assert.Equal(2500, Dplayer.PlayerLocalData.GoldCoin);
        Assert.True(all.Find("IsEnd").gameObject.activeSelf);
        Dplayer.LoadPlayerData();
        Assert.Equal(2500, Dplayer.PlayerLocalData.GoldCoin);

        // With nothing left to claim, the dialogue no longer opens by itself. Opened by a click,
        // the claimed task keeps IsEnd and hides its button.
        Host.Clear();
        Assert.Null(JobMenu(false));
        dialogue = JobMenu(true);
        Assert.False(dialogue.transform.Find("JobItem0/CompleteButton").gameObject.activeSelf);
        Assert.True(dialogue.transform.Find("JobItem0/IsEnd").gameObject.activeSelf);
    }

    [Fact]
    public void ADiamondTaskCreditsDiamondsAndUnsavedKillsAreLost()
    {
        for (int i = 0; i < 5; i++) DJob.UpdateJobData("zombie_fat");
        DJob.SavaJobArchive();
        // Index 2 is the diamond task, and two calls give 2 diamonds only once, starting from 0.
        DJob.GetReward(2);
        DJob.GetReward(2);
        Assert.Equal(2, Dplayer.PlayerLocalData.Diamond);
        // The boss kill is never saved, and after HasReward neither a reward nor a Job_3 count
        // remains.
        DJob.UpdateJobData("zombie_boss");
        Assert.False(DJob.HasReward());
        Assert.Equal(0, DJob.JobData.Job_3);
    }

    [Fact]
    public void WealthLabelsFollowGoldAndDiamonds()
    {
        var root = Root("Panel");
        // The labels show Dplayer's values on the first frame (2000 and 0) and follow direct
        // changes to PlayerLocalData on the next one. PlayWealth with Diamond set writes the
        // diamond count into its child label.
        Obj(root, "Gold", typeof(UILabel), typeof(GoldLabel));
        Obj(root, "Diamond", typeof(UILabel), typeof(DiamondLable));
        Label(root, "Wealth/Label");
        Obj(root, "Wealth", typeof(PlayWealth)).GetComponent<PlayWealth>().Diamond = true;
        root.SetActive(true);
        Host.Frame();
        Assert.Equal("2000", Find<UILabel>("Panel/Gold").text);
        Assert.Equal("0", Find<UILabel>("Panel/Diamond").text);
        Dplayer.PlayerLocalData.GoldCoin = 12;
        Dplayer.PlayerLocalData.Diamond = 7;
        Host.Frame();
        Assert.Equal("12", Find<UILabel>("Panel/Gold").text);
        Assert.Equal("7", Find<UILabel>("Panel/Diamond").text);
        Assert.Equal("7", Find<UILabel>("Wealth/Label").text);
    }

    /// <summary>
    /// set runs before activation, so Awake sees the fields. PauseQuit gets a plain object, and
    /// every other type gets a button with a "back" sprite.
    /// </summary>
    static T Scene<T>(string button, Action<T> set = null) where T : Component
    {
        var root = Root("Panel");
        T b = typeof(T) == typeof(PauseQuit) ? Obj(root, button, typeof(T)).GetComponent<T>() : Button<T>(root, button, "back");
        if (set != null) set(b);
        root.SetActive(true);
        Host.Frame();
        return b;
    }

    [Fact]
    public void ButtonsLoadTheirScenes()
    {
        BackButton back = Scene<BackButton>("Back", b => b.BackScene = "Main");
        Click(back);
        Assert.Equal("Main", Application.loadedLevelName);
        Assert.Null(GameObject.Find("Panel"));
        // NotOpenLoad makes JumpButton load SelectMap straight away, with no loading dialogue.
        Click(Scene<JumpButton>("Jump", b => { b.BackScene = "SelectMap"; b.NotOpenLoad = true; }));
        Assert.Equal("SelectMap", Application.loadedLevelName);
        Click(Scene<ActiveCancel>("Cancel"));
        Assert.Equal("SelectLeve", Application.loadedLevelName);
        PauseQuit quit = Scene<PauseQuit>("Quit");
        // Quit from a paused game must load Config and restore timeScale to 1.
        Time.timeScale = 0;
        Click(quit);
        Assert.Equal("Config", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void EscapeGoesBackButAnEmptyBackSceneStays()
    {
        var root = Root("Panel");
        // This first BackButton belongs to the scene that loading Here replaces, so only the
        // second one handles Escape.
        Button<BackButton>(root, "Back").BackScene = string.Empty;
        root.SetActive(true);
        Application.LoadLevel("Here");
        root = Root("Panel");
        Button<BackButton>(root, "Back").BackScene = string.Empty;
        root.SetActive(true);
        Input.SetKeyDown(KeyCode.Escape);
        // Two frames let the key be read, and an empty BackScene keeps the current level.
        Host.Frame(2);
        Assert.Equal("Here", Application.loadedLevelName);
        Find<BackButton>("Panel/Back").BackScene = "Config";
        Input.SetKeyDown(KeyCode.Escape);
        Host.Frame(2);
        Assert.Equal("Config", Application.loadedLevelName);
    }

    [Fact]
    public void JumpThroughTheLoadingDialogueWhoseBarFollowsTheLoad()
    {
        bool built = false;
        Host.Scenes["Mall"] = () => built = true;
        var root = Root("Panel");
        JumpButton jump = Button<JumpButton>(root, "Jump", "mall");
        jump.BackScene = "Mall";
        // DialoguShow makes the jump go through the CommLoading dialogue instead of loading at
        // once.
        jump.gameObject.AddComponent<DialoguShow>();
        root.SetActive(true);
        Host.Frame();
        Click(jump);
        Host.Frame(2);
        UISprite bar = Find<UISprite>("Panel/CommLoading(Clone)/Content/LoadBar/Bar");
        // After two frames the bar is part-filled and no level has loaded yet. Three more frames
        // finish the load, run the Mall builder and drop the old Panel.
        Assert.InRange(bar.fillAmount, 0.1f, 0.89f);
        Assert.Equal(string.Empty, Application.loadedLevelName);
        Host.Frame(3);
        Assert.True(built);
        Assert.Equal("Mall", Application.loadedLevelName);
        Assert.Null(GameObject.Find("Panel"));
    }

    [Fact]
    public void MoreGamesOpensThePageOnTheAndroidSide()
    {
        var root = Root("Panel");
        MoreGame more = Button<MoreGame>(root, "More", "more");
        root.SetActive(true);
        Host.Frame();
        Click(more);
        // The click makes exactly one Android call, which opens a web view, and the button keeps
        // its "more" sprite.
        Assert.Equal("WebView(http://games.example/app/more_game)", AndroidJavaObject.Calls.Single());
        Assert.Equal("more", more.GetComponentInChildren<UISprite>().spriteName);
    }

    [Fact]
    public void ScreenFitScalesAgainstTheReferenceScreen()
    {
        // At 640 by 480, Vertical keeps scale 1, Horizontal gets 0.749 and an unflagged fit gets
        // 1.334. DialogueShader stretches its object and its collider to the full screen size.
        Screen.width = 640;
        Screen.height = 480;
        var root = Root("UI");
        Obj(root, "Vertical", typeof(UIAdaptation)).GetComponent<UIAdaptation>().Vertical = true;
        Obj(root, "Horizontal", typeof(UIAdaptation)).GetComponent<UIAdaptation>().Horizontal = true;
        Obj(root, "Both", typeof(UIAdaptation));
        Obj(root, "Mall", typeof(UIAdaptation)).GetComponent<UIAdaptation>().IsMall = true;
        Obj(root, "Shade/Collider", typeof(BoxCollider));
        Obj(root, "Shade", typeof(DialogueShader));
        root.SetActive(true);
        Assert.Equal(1f, Find<Transform>("UI/Vertical").localScale.x, 3);
        Assert.Equal(0.749f, Find<Transform>("UI/Horizontal").localScale.x, 3);
        Assert.Equal(1.334f, Find<Transform>("UI/Both").localScale.x, 3);
        Assert.Equal(new Vector3(640, 480, 0), Find<Transform>("UI/Shade").localScale);
        Assert.Equal(new Vector3(640, 480, 0), Find<BoxCollider>("UI/Shade/Collider").size);

        // In the "leve" scene an unflagged fit gets 0.75 instead, while IsMall keeps 1.334.
        Application.LoadLevel("leve");
        root = Root("UI");
        Obj(root, "Both", typeof(UIAdaptation));
        Obj(root, "Mall", typeof(UIAdaptation)).GetComponent<UIAdaptation>().IsMall = true;
        root.SetActive(true);
        Assert.Equal(0.75f, Find<Transform>("UI/Both").localScale.x, 2);
        Assert.Equal(1.334f, Find<Transform>("UI/Mall").localScale.x, 3);
    }
}
