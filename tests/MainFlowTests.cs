/*
 * End-to-end tests that drive the game through the Play and StandIn helpers, each against a fresh
 * data folder from Play.NewData. They read results back from manager singletons, scene objects
 * found by path, PlayerPrefs and the LocalData.txt file in that folder. Most tests call
 * StartToMain, which starts the game and waits until the top bar's coin text is non-empty. Calling
 * it again on the same folder is how a test checks what survives a restart, and some tests edit
 * LocalData.txt or PlayerPrefs between two starts so the next start reads the changed values. UI
 * is driven either by Play.Do command strings or by invoking button onClick events directly.
 */
using System;
using System.IO;
using System.Linq;
using HotFix_Project;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainFlowTests
{
    /// <summary>
    /// Start option passed to every Play.Start call in this class, so all starts here use the same
    /// setting.
    /// </summary>
    const string NoGuide = "isExecuteGuide=false";

    /// <summary>
    /// Reads the Text component at a scene path; the null-conditional operators make it return null
    /// when the object or the component is absent, so Play.Until conditions can poll it before the
    /// UI exists.
    /// </summary>
    static string Text(string path) => StandIn.Commands.Find(path)?.GetComponent<Text>()?.text;
    /// <summary>
    /// Coin total as the top bar shows it; StartToMain treats any non-empty value as the sign that
    /// the main screen is up.
    /// </summary>
    static string Coin => Text("UIMainPanel/ItemTopRoleData(Clone)/trs/text_sumCoin");
    /// <summary>
    /// Deserializes LocalData.txt from the given folder on every call, so two calls made at
    /// different moments each see the file as it then is.
    /// </summary>
    static LocalData Saved(string data) => JsonMapper.ToObject<LocalData>(File.ReadAllText(Path.Combine(data, "LocalData.txt")));

    /// <summary>Starts the game and waits for the main screen with its top bar.</summary>
    static void StartToMain(string data) => Play.Start(data, () => !string.IsNullOrEmpty(Coin), NoGuide);

    /// <summary>
    /// Two starts on one folder: the first creates the role, the second logs in from the saved
    /// data. The test compares user names and the building and task keys, checks that
    /// re-serializing the file reproduces its text, and checks that the file holds exactly one
    /// role.
    /// </summary>
    [Fact]
    public void J4_FirstStartMakesTheAccountNextStartLogsInWithTheSavedRole()
    {
        string data = Play.NewData();
        StartToMain(data);
        // Kept from the first start so its keys can be compared with the role read again after the
        // second start.
        Role role = ManagerBase<RoleManager>.instance.role;

        StartToMain(data);
        Role again = ManagerBase<RoleManager>.instance.role;
        Assert.Equal(role.userName, again.userName);
        Assert.Equal(File.ReadAllText(Path.Combine(data, "LocalData.txt")), JsonMapper.ToJson(Saved(data)));   // what RoleManager.Save wrote reads back equal
        Assert.Equal(role.roleOperateData.dictBulidingID_Operate.Keys, again.roleOperateData.dictBulidingID_Operate.Keys);
        Assert.Equal(role.taskData.dictTaskID_Task.Keys, again.taskData.dictTaskID_Task.Keys);
        // A single role means the second start logged in instead of registering another one.
        Assert.Single(Saved(data).dictRole);
    }

    [Fact]
    public void J4_LeavingTheGameSavesWhatChangedSinceTheLastSaveAndEnemyMaskScalesReadBack()
    {
        string data = Play.NewData();
        StartToMain(data);
        Role role = ManagerBase<RoleManager>.instance.role;
        role.guideData.DoneGuideID.Add(ManagerBase<XmlManager>.instance.GetConfigData<Guide_Config>(1).endId);   // kept at login
        role.roleOperateData.SetExpansionEnemyMask(1002, 3f);
        // Expected total is taken before the Add; for example, 40 coins on hand makes it 163 once
        // 123 is added.
        int coin = PropManager.instance.GetPropCount(Enum_Prop.Coin) + 123;
        PropManager.instance.Add(Enum_Prop.Coin, 123);
        StandIn.Player.Quit();   // the end of the host's input
        // ExitTime in PlayerPrefs is the mark the quit path must leave before the restart.
        Assert.True(PlayerPrefs.HasKey("ExitTime"));

        StartToMain(data);
        Assert.Equal(3f, ManagerBase<RoleManager>.instance.role.roleOperateData.GetExpansionEnemyMask(1002));
        Assert.Equal(coin, PropManager.instance.GetPropCount(Enum_Prop.Coin));
    }

    [Fact]
    public void J4_SavedLoginWithWrongPasswordOrUnknownNameDoesNotEnter()
    {
        string data = Play.NewData();
        StartToMain(data);
        string file = Path.Combine(data, "LocalData.txt");
        LocalData local = Saved(data);
        // Each tuple holds a saved name, a saved password and the form expected to show. A known
        // name with a wrong password should leave the login form, and an unknown name the register
        // form.
        foreach (var (name, pass, form) in new[] { (local.lastUserName, "wrong", "trs_loginPanel"), ("nobody", local.lastPassWord, "trs_registerPanel") })
        {
            local.lastUserName = name;
            local.lastPassWord = pass;
            // The edited LocalData is written before each start so that start reads the altered
            // credentials.
            File.WriteAllText(file, JsonMapper.ToJson(local));
            // The wait ends on the login scene, because the main screen is not expected; "wait 2"
            // then gives the failed login time to settle.
            Play.Start(data, () => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Flow_login", NoGuide);
            Play.Do("wait 2");
            Assert.Equal(Enum_scene.Flow_login, GameData.CurrentScene);
            Assert.True(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UILoginPanel).trs.Find(form).gameObject.activeSelf, form);
            // The file must still equal what the test wrote, so a failed login writes nothing over
            // it.
            Assert.Equal(JsonMapper.ToJson(local), File.ReadAllText(file));
        }
    }

    /// <summary>
    /// Starts with a failing saved login so the login form remains, then presses its buttons
    /// directly through onClick, with no pointer input.
    /// </summary>
    [Fact]
    public void J4_LoginFormEmptyNameSwitchesPanelsTogglesPasswordAndRegisters()
    {
        string data = Play.NewData();
        StartToMain(data);
        string file = Path.Combine(data, "LocalData.txt");
        LocalData local = Saved(data);
        local.lastPassWord = "wrong";   // the saved login fails: the form stays (hidden on Android, as the code has it)
        File.WriteAllText(file, JsonMapper.ToJson(local));
        Play.Start(data, () => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Flow_login", NoGuide);
        Play.Do("wait 1");
        CtrlBase login = ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UILoginPanel);
        var form = (UILoginPanel)login.ui;

        form.input_userNameLogin.text = "";
        form.btn_login.onClick.Invoke();   // empty name: logged, nothing else
        Play.Do("wait 1");
        Assert.Equal(Enum_scene.Flow_login, GameData.CurrentScene);
        // The login panel must still be shown after the empty-name attempt.
        Assert.True(form.trs_loginPanel.gameObject.activeSelf);

        form.btn_quickRegister.onClick.Invoke();
        Assert.True(form.trs_registerPanel.gameObject.activeSelf);
        Assert.False(form.trs_loginPanel.gameObject.activeSelf);
        form.btn_back.onClick.Invoke();
        Assert.True(form.trs_loginPanel.gameObject.activeSelf);

        // The register password field's content type is captured so that two toggles can be
        // checked to change it and then restore it.
        InputField.ContentType shown = form.input_passWordRegister.contentType;
        form.btn_passWordState.onClick.Invoke();
        Assert.NotEqual(shown, form.input_passWordRegister.contentType);
        form.btn_passWordState.onClick.Invoke();
        Assert.Equal(shown, form.input_passWordRegister.contentType);

        form.input_userNameRegister.text = "newplayer";
        form.input_passWordRegister.text = "pw";
        form.btn_register.onClick.Invoke();
        // Registration counts as finished when the coin text appears, the same sign StartToMain
        // waits for.
        Assert.True(Play.Until(() => !string.IsNullOrEmpty(Coin)));
        Assert.Equal("newplayer", Saved(data).lastUserName);
        // Two roles: the one from the first start and newplayer, with lastUserName now pointing at
        // the new one.
        Assert.Equal(2, Saved(data).dictRole.Count);
    }

    /// <summary>
    /// Checks the task button texts, the music source and listener, a live coin update, a timed ad
    /// button, and that five main screen buttons and the shop box each open their panel.
    /// </summary>
    [Fact]
    public void J5_MainScreenShowsTaskTopBarMusicTimedAdsAndOpensPanels()
    {
        string data = Play.NewData();
        StartToMain(data);
        TaskDataItem task = ManagerBase<RoleManager>.instance.role.taskData.GetCurrentTask();
        Assert.Equal(task.text, Text("UIMainPanel/Bottom/btn_task/text_taskdes"));
        // Progress text is built as completed/total; for example, 1 of 3 gives "1/3".
        Assert.Equal(task.GetCompleteCount() + "/" + task.GetTotalCount(), Text("UIMainPanel/Bottom/btn_task/text_taskpro"));
        Assert.True(GameObject.Find("UIRoot/AudioSource").GetComponent<AudioSource>().isPlaying);
        Assert.True(GameObject.Find("MainCamera").GetComponent<AudioListener>().enabled);

        int coins = PropManager.instance.GetPropCount(Enum_Prop.Coin);
        PropManager.instance.Add(Enum_Prop.Coin, 250);
        // The top bar must follow the Add through GameCommon.IntToString without a restart.
        Assert.Equal(GameCommon.IntToString(coins + 250), Coin);

        // The showTime of ad button 3 bounds the wait: the limit passed to Play.Until is showTime
        // + 1, so a showTime of 10 gives 11.
        int last = ManagerBase<XmlManager>.instance.GetConfigData<Adbutton_Config>(3).showTime;
        Assert.True(Play.Until(() => Play.Active("UIMainPanel/RightTop/trs_adParent/btn_ad_3"), last + 1));
        // Each pair is a button path under UIMainPanel and the panel its click should open. Each
        // panel is closed before the next click so every check starts from the main screen.
        foreach (var (button, panel) in new[] { ("RightTop/trs_Setting/btn_setting", "UIGameSettingObjPanel"), ("Bottom/btn_task", "UITaskPanel"),
            ("Bottom/btn_taskIcon", "UIRankPanel"), ("Bottom/btn_shashou", "UIKillerListPanel"), ("RightTop/trs_adParent/btn_ad_1", "UIADPanel") })
        {
            Play.Do("click UIMainPanel/" + button);
            Assert.True(Play.Until(() => Play.Active(panel), 3), panel);
            // The panel name is parsed as an Enum_ui member to get the controller that CloseUI
            // needs.
            ManagerBase<UIManager>.instance.CloseUI(ManagerBase<CtrlManager>.instance.GetCtrl((Enum_ui)Enum.Parse(typeof(Enum_ui), panel)));
        }
        Play.Do("click UIMainPanel/Bottom/btn_shopbox");
        Assert.True(Play.Until(() => Play.Active("UIShopBoxPanel"), 3));
    }

    [Fact]
    public void J5_MainScreenWithEveryTaskClaimedStillShowsItsTimedAds()
    {
        string data = Play.NewData();
        StartToMain(data);
        foreach (TaskDataItem item in ManagerBase<RoleManager>.instance.role.taskData.dictTaskID_Task.Values)
            item.isReach = item.isReceivedNormal = true;
        ManagerBase<RoleManager>.instance.role.guideData.DoneGuideID.Add(ManagerBase<XmlManager>.instance.GetConfigData<Guide_Config>(1).endId);   // kept at login
        // Saved explicitly so that the restart reads the claimed tasks and the finished guide.
        ManagerBase<RoleManager>.instance.Save();

        StartToMain(data);
        // With every task claimed, the task manager's current task is null, and the ad button must
        // still appear within its showTime + 1.
        Assert.Null(ManagerBase<TaskManager>.instance.GetCurrentTask());
        int first = ManagerBase<XmlManager>.instance.GetConfigData<Adbutton_Config>(1).showTime;
        Assert.True(Play.Until(() => Play.Active("UIMainPanel/RightTop/trs_adParent/btn_ad_1"), first + 1));
    }

    /// <summary>
    /// Sets LastStartTime twice, once before and once after the first guide is marked done. The
    /// offline reward panel is expected only on the second start, and it pays for the capped
    /// maxTime rather than the whole absence.
    /// </summary>
    [Fact]
    public void J6_OfflineRewardPaysTheCappedTimeWhenTheGuideIsDone()
    {
        string data = Play.NewData();
        StartToMain(data);
        Adbutton_Config cfg = ManagerBase<XmlManager>.instance.GetConfigData<Adbutton_Config>(4);
        // Unix seconds, the form in which LastStartTime is written here.
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        PlayerPrefs.SetString("LastStartTime", (now - cfg.maxTime * 2).ToString());
        StartToMain(data);   // the first guide not played yet: no reward
        Play.Do("wait 1");
        Assert.False(Play.Active("UIOfflineRewardPanel"));

        Role role = ManagerBase<RoleManager>.instance.role;
        role.guideData.DoneGuideID.Add(ManagerBase<XmlManager>.instance.GetConfigData<Guide_Config>(1).endId);   // the first guide played
        ManagerBase<RoleManager>.instance.Save();
        // Reset before the next start so the absence is again twice the cap; for example, a
        // maxTime of 3600 puts LastStartTime 7200 seconds back.
        PlayerPrefs.SetString("LastStartTime", (now - cfg.maxTime * 2).ToString());   // away twice the cap

        StartToMain(data);
        Assert.True(Play.Until(() => Play.Active("UIOfflineRewardPanel/doneBtn"), 3));
        // Expected reward is total power × num × maxTime / 60, truncated to int. For example,
        // power 100, num 1 and maxTime 600 give 1000.
        int reward = (int)(GameCommon.GetAllPower() * cfg.num * cfg.maxTime / 60f);
        Assert.True(reward > 0);
        // The slider label shows the capped time through TimeUtils.SecondToHour, not the real time
        // away.
        Assert.Equal(TimeUtils.SecondToHour(cfg.maxTime), Text("UIOfflineRewardPanel/slider/sliderText"));
        int coins = PropManager.instance.GetPropCount(Enum_Prop.Coin);
        Play.Do("click UIOfflineRewardPanel/doneBtn");
        Assert.False(Play.Active("UIOfflineRewardPanel"));
        Assert.Equal(coins + reward, PropManager.instance.GetPropCount(Enum_Prop.Coin));

    }

    [Fact]
    public void J15_SettingsSwitchMusicOffAndOn()
    {
        string data = Play.NewData();
        StartToMain(data);
        var listener = GameObject.Find("MainCamera").GetComponent<AudioListener>();
        Play.Do("click UIMainPanel/RightTop/trs_Setting/btn_setting");
        Assert.True(Play.Until(() => Play.Active("UIGameSettingObjPanel/trs_main/ButtonTwo/text_upb"), 3));
        Play.Do("click UIGameSettingObjPanel/trs_main/ButtonTwo/text_upb");
        // In this test MusicEvent reads 1 after music is switched off and 0 after it is switched
        // on.
        Assert.Equal(1, PlayerPrefs.GetInt("MusicEvent"));
        Assert.False(listener.enabled);
        Assert.Contains("UIRoot/AudioSource unheard:audio_main", StandIn.UiInput.Screen());
        // The toggle's handles swap: Handleb shows and Handlea hides while music is off.
        Assert.True(Play.Active("UIGameSettingObjPanel/trs_main/ButtonTwo/Handleb") && !Play.Active("UIGameSettingObjPanel/trs_main/ButtonTwo/Handlea"));
        Play.Do("click UIGameSettingObjPanel/trs_main/btn_close");
        Assert.False(Play.Active("UIGameSettingObjPanel"));

        StartToMain(data);   // the next start keeps the music off
        Assert.False(GameObject.Find("MainCamera").GetComponent<AudioListener>().enabled);
        Play.Do("click UIMainPanel/RightTop/trs_Setting/btn_setting");
        Assert.True(Play.Until(() => Play.Active("UIGameSettingObjPanel/trs_main/ButtonTwo/text_upa"), 3));
        Play.Do("click UIGameSettingObjPanel/trs_main/ButtonTwo/text_upa");
        Assert.Equal(0, PlayerPrefs.GetInt("MusicEvent"));
        Assert.True(GameObject.Find("MainCamera").GetComponent<AudioListener>().enabled);
        Assert.Contains("UIRoot/AudioSource playing:audio_main", StandIn.UiInput.Screen());

        // UISettingPanel is opened through UIManager rather than from a button, and only its close
        // button is checked.
        ManagerBase<UIManager>.instance.OpenUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UISettingPanel));
        Assert.True(Play.Until(() => Play.Active("UISettingPanel/trs_main/btn_close"), 3));
        Play.Do("click UISettingPanel/trs_main/btn_close");
        Assert.False(Play.Active("UISettingPanel"));
    }

    /// <summary>
    /// Covers the ShowTip kinds chosen by the array's first element, which also names the child
    /// under UITipPanel: 0 is a toast that rises and closes itself, 1 is a confirm box that calls
    /// back, and 2 is a coin fly effect. It then opens the common tip and tool tip panels.
    /// </summary>
    [Fact]
    public void J18_ToastRisesAndClosesConfirmCallsBackCoinFlyPlays()
    {
        string data = Play.NewData();
        StartToMain(data);
        GameCommon.ShowTip(new object[] { 0, "hello" });
        Assert.True(Play.Until(() => Text("UITipPanel/0/text_tip") == "hello", 3));
        Play.Do("wait 0.5");
        // Half a second in, the toast has moved above its starting point, with local y greater
        // than zero.
        Assert.True(StandIn.Commands.Find("UITipPanel/0").transform.localPosition.y > 0);
        Assert.True(Play.Until(() => !Play.Active("UITipPanel"), 3));

        object[] answer = null;
        // The callback stores its argument array; a non-null value after the click shows that it
        // ran.
        GameCommon.ShowTip(new object[] { 1, "sure?" }, a => answer = a);
        Assert.True(Play.Until(() => Play.Active("UITipPanel/1/btn_confirm"), 3));
        Play.Do("click UITipPanel/1/btn_confirm");
        Assert.NotNull(answer);
        Assert.False(Play.Active("UITipPanel"));

        GameCommon.ShowTip(new object[] { 2, "Coin" });
        // The ?. and == true keep the condition false until the effect clone exists.
        Assert.True(Play.Until(() => StandIn.Commands.Find("UITipPanel/2/effect_coinFly(Clone)/Begin")?.GetComponent<ParticleSystem>().isPlaying == true, 3));
        Assert.True(Play.Until(() => !Play.Active("UITipPanel"), 3));

        // UICommonTipPanel takes a world position as its open argument; its coin text must appear
        // and then hide within the waits given.
        ManagerBase<UIManager>.instance.OpenUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UICommonTipPanel), new object[] { Vector3.zero });
        Assert.True(Play.Until(() => Play.Active("UICommonTipPanel/text_coin"), 3));
        Assert.True(Play.Until(() => !Play.Active("UICommonTipPanel/text_coin"), 4));
        ManagerBase<UIManager>.instance.OpenUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIToolTipPanel));
        Assert.True(Play.Until(() => Play.Active("UIToolTipPanel"), 3));
    }

    /// <summary>
    /// Opens the confirm box twice with a counting callback and confirms each time. A count of 3
    /// would mean the second confirm also ran the first callback, so exactly 2 is required.
    /// </summary>
    [Fact]
    public void J18_AConfirmBoxShownAgainCallsBackOnceForOneConfirm()
    {
        StartToMain(Play.NewData());
        int answers = 0;
        for (int i = 0; i < 2; i++)
        {
            GameCommon.ShowTip(new object[] { 1, "sure?" }, a => answers++);
            Assert.True(Play.Until(() => Play.Active("UITipPanel/1/btn_confirm"), 3));
            Play.Do("click UITipPanel/1/btn_confirm");
        }
        Assert.Equal(2, answers);
    }

    /// <summary>
    /// Opens the common tip at world (3,2,0) and expects its text at x 3 to three decimal places
    /// and y between 2 and 2.5, which leaves room for the rise.
    /// </summary>
    [Fact]
    public void J18_CommonTipRisesFromTheGivenWorldPosition()
    {
        StartToMain(Play.NewData());
        Vector3 at = new Vector3(3, 2, 0);
        ManagerBase<UIManager>.instance.OpenUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UICommonTipPanel), new object[] { at });
        Assert.True(Play.Until(() => Play.Active("UICommonTipPanel/text_coin"), 3));
        Vector3 shown = StandIn.Commands.Find("UICommonTipPanel/text_coin").transform.position;
        Assert.Equal(at.x, shown.x, 3);
        Assert.InRange(shown.y, at.y, at.y + 0.5f);
    }
}
