/*
 * Tests the game's remaining screens and small components: editor zoom, the loop-scroll and A*
 * demos, break-through chapters, the battle HUD, the audio managers, and helpers such as
 * DrawCircle, TextSpacing, GameDynamicDepth and MultiKeyDictionary. Some tests start the game,
 * either in a chosen start scene through StartIn or at the main screen through Play.Start, and
 * drive it with typed Play.Do lines. Others reset the player and build objects directly, in code
 * or from a placeholder file passed to `place`. Private state is read through reflection with
 * Field. A test that changes global screen settings puts them back at its end.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using HotFix_Project;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class OtherScreensTests
{
    static T Field<T>(object o, string name)
    {
        // The loop walks up base types because GetField with the Instance flag does not find
        // private fields declared on a base class. If no type in the chain has the field, t
        // becomes null and the loop throws.
        System.Type t = o.GetType();
        while (t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance) == null) t = t.BaseType;
        // The cast throws if the field's value is not a T.
        return (T)t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    /// <summary>The user's own placeholder file (prefab form) put into the running scene by the typed line `place`.</summary>
    static void Place(string placeholder)
    {
        // Each call writes to a new name built from Play.NewData(), so placeholder files from
        // different tests do not clash.
        string file = Play.NewData() + ".txt";
        System.IO.File.WriteAllText(file, placeholder);
        Play.Do("place " + file);
    }

    static CtrlBase Ctrl(Enum_ui ui) => ManagerBase<CtrlManager>.instance.GetCtrl(ui);

    /// <summary>Starts the game in that scene (what the player's build opens first) and runs until the condition holds.</summary>
    static void StartIn(string scene, System.Func<bool> until, params string[] settings)
    {
        // Settings such as "isTestScene=true" go to Host.Start. The start scene is chosen before
        // any frame runs.
        Host.Start(Play.NewData(), settings);
        SceneManager.SetStartScene(scene);
        Assert.True(Play.Until(until, 30), "the start did not reach its goal");
    }

    /// <summary>The game has started and logged in (the public calls are made from the main screen).</summary>
    static bool MainShown() => Play.Active("UIMainPanel");

    /// <summary>
    /// Lists the text_id labels of active children in sibling order, for example "id:1,id:2".
    /// Inactive cells are left out.
    /// </summary>
    static string Cells(Transform grid) =>
        string.Join(",", grid.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.Find("text_id").GetComponent<Text>().text));

    // ---------- J21 ----------

    [Fact]
    public void J21_EditorZoomsByWheelWithinItsBoundsAndDrawRunsTheDisciple()
    {
        StartIn("Main", () => Play.Active("UIEditorPanel/LeftTop/btn_draw"), "isTestScene=true");
        DiscipleController disciple = ManagerBase<GameManager>.instance.GetStrongholdNDC(1002).Single();
        Transform map = Ctrl(Enum_ui.UIEditorPanel).go.transform.Find("trs_MapParent");

        // Each wheel step changes the scale by 0.1: three steps down take it from 1 to 0.7.
        Play.Do("scroll -3");
        Assert.Equal(0.7f, map.localScale.x, 3);
        // Ten more steps would reach 0.34 only after passing it, so the scale is clamped at its
        // lower bound of 0.34.
        Play.Do("scroll -10");
        Assert.Equal(0.34f, map.localScale.x, 3);
        // Twenty steps up stop at the upper bound of 1.
        Play.Do("scroll 20");
        Assert.Equal(1f, map.localScale.x, 3);

        Assert.NotEqual("Run", disciple.skeletonAnimation.AnimationName);
        Play.Do("click UIEditorPanel/LeftTop/btn_draw");
        Assert.Equal("Run", disciple.skeletonAnimation.AnimationName);
    }

    [Fact]
    public void J21_LoopScrollDemoSelectsAddsRemovesRefreshesAndScrollsToAnId()
    {
        const string grid = "UICaseLoopScrollPanel/ScrollView_demo/Viewport/trs_grid";
        StartIn("jyk_1", () => Play.Active(grid + "/0"));
        Transform g = StandIn.Commands.Find(grid).transform;
        // The seven cells on screen show ids 1 to 7.
        Assert.Equal("id:1,id:2,id:3,id:4,id:5,id:6,id:7", Cells(g));

        // Child "2" holds id:3. After minus removes it, the selection mark is cleared and the
        // cells close up.
        Play.Do("click " + grid + "/2");
        Assert.True(g.Find("2/img_select").gameObject.activeSelf);
        Play.Do("click UICaseLoopScrollPanel/btn_minus");
        Assert.Equal("id:1,id:2,id:4,id:5,id:6,id:7", Cells(g));
        Assert.False(g.Find("2/img_select").gameObject.activeSelf);
        // Add brings the visible cells back to seven.
        Play.Do("click UICaseLoopScrollPanel/btn_add");
        Assert.Equal(7, Cells(g).Split(',').Length);

        Play.Do("click UICaseLoopScrollPanel/btn_refresh", "type UICaseLoopScrollPanel/input_id 30", "click UICaseLoopScrollPanel/btn_move", "wait 0.5");
        Assert.Equal(210 * 7, g.localPosition.y, 1);
        // Children are named by data index, so child "29" shows id:30 and child "34" shows id:35
        // after moving to 30.
        Assert.Equal("id:30", g.Find("29/text_id").GetComponent<Text>().text);
        Assert.Equal("id:35", g.Find("34/text_id").GetComponent<Text>().text);
    }

    [Fact]
    public void J21_AStarGridBlocksClearsAndSetsStartEndThenResets()
    {
        StartIn("jyk_2", () => Play.Active("UICaseAStar2DPanel/9*9"));
        var ctrl = (UICaseAStar2DPanelCtrl)Ctrl(Enum_ui.UICaseAStar2DPanel);
        // Cell names run from 0*0 to 9*9, a 10 by 10 grid of 100 cells.
        Assert.Equal(100, ctrl.dictMap.Sum(col => col.Value.Count));
        static string At(string cell) => "UICaseAStar2DPanel/" + cell;   // the pointer over that cell

        // Dragging with button 0 blocks each cell the pointer passes over: here the press cell and
        // the release cell.
        Play.Do($"mouse {At("2*3")} down", $"mouse {At("4*3")}", $"mouse {At("4*3")} up");   // held while it moves
        Assert.Equal(1, ctrl.dictMap[2][3].blockNum);
        Assert.Equal(1, ctrl.dictMap[4][3].blockNum);
        // Button 1 clears a blocked cell.
        Play.Do($"mouse {At("2*3")} down 1", $"mouse {At("2*3")} up 1");
        Assert.Equal(0, ctrl.dictMap[2][3].blockNum);

        Play.Do($"mouse {At("4*3")} click 2");
        Assert.Null(Field<object>(ctrl, "startGrid"));   // a blocked cell is no start
        // The first right-click on a free cell sets the start, and the second sets the end.
        Play.Do($"mouse {At("0*0")} click 2", $"mouse {At("9*9")} click 2");
        Assert.Same(ctrl.dictMap[0][0], Field<object>(ctrl, "startGrid"));
        Assert.Same(ctrl.dictMap[9][9], Field<object>(ctrl, "endGrid"));
        // A third right-click clears both the start and the end.
        Play.Do($"mouse {At("5*5")} click 2");
        Assert.Null(Field<object>(ctrl, "startGrid"));
        Assert.Null(Field<object>(ctrl, "endGrid"));
    }

    [Fact]
    public void J21_BreakThroughScrollsItsBackgroundShowsTheChaptersAndCentresAClickedOne()
    {
        Play.Start(Play.NewData(), MainShown);
        ManagerBase<UIManager>.instance.OpenUI(Ctrl(Enum_ui.UIBreakThroughPanel));
        // The top menu's bag button shows that the panel has finished building.
        Assert.True(Play.Until(() => Play.Active("UIBreakThroughPanel/ItemTopMenu(Clone)/btn_bag"), 5));

        const string content = "UIBreakThroughPanel/Center/Scroll View/Viewport/Content";
        Transform c = StandIn.Commands.Find(content).transform;
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 8 }.Select(i => "BreakThrough_img_" + i),   // chapter 3 in the centre, the last one wrapped round to its left
            c.Cast<Transform>().Select(t => t.Find("img_icon").GetComponent<Image>().overrideSprite.name));
        // The break-through panel's top menu has no back button.
        Assert.False(Play.Active("UIBreakThroughPanel/ItemTopMenu(Clone)/btn_back"));
        Play.Do("wait 0.2");   // the first centring

        RawImage bg = StandIn.Commands.Find("UIBreakThroughPanel/Center/rImg_BG").GetComponent<RawImage>();
        float u = bg.uvRect.x;
        float x = c.localPosition.x;
        Play.Do("click " + content + "/4", "wait 0.5");
        Assert.Equal(x - 2 * 220, c.localPosition.x, 1);   // cell 4 moves into the centre, two cells to the left
        // The background's UV offset moves while the content scrolls.
        Assert.True(bg.uvRect.x > u);
    }

    [Fact]
    public void J21_BattleHudShowsItsCountersPausesTimeAndScrollsItsBackground()
    {
        Play.Start(Play.NewData(), MainShown);
        // Switching the scene UI to battle opens the battle HUD from the main screen.
        ManagerBase<UIManager>.instance.RefreshSceneUI(Enum_scene.Flow_battle);
        Assert.True(Play.Until(() => Play.Active("UIBattlePanel/LeftTop/btn_pause"), 5));
        var panel = ((UIBattlePanelCtrl)Ctrl(Enum_ui.UIBattlePanel)).panel;
        // A fresh battle starts with combo 0, score 0, full hearts at 100/100 and an empty fever
        // bar.
        Assert.Equal(("0", "0", "100/100", 1f, 0f), (panel.text_combe.text, panel.text_score.text, panel.text_heart.text, panel.slider_heart.value, panel.slider_fever.value));

        float u = panel.rImg_bg.uvRect.x;
        Play.Do("wait 1");
        // The background's UV offset moves forward over time without input.
        Assert.True(panel.rImg_bg.uvRect.x > u);
        // The pause button switches Time.timeScale between 0 and 1.
        Play.Do("click UIBattlePanel/LeftTop/btn_pause");
        Assert.Equal(0, Time.timeScale);
        Play.Do("click UIBattlePanel/LeftTop/btn_pause");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void J21_TestAndJykPanelsOpenAndClose()
    {
        Play.Start(Play.NewData(), MainShown);
        foreach (Enum_ui ui in new[] { Enum_ui.UITestPanel, Enum_ui.UIJYKPanel })
        {
            ManagerBase<UIManager>.instance.OpenUI(Ctrl(ui));
            Assert.True(Play.Until(() => Play.Active(ui.ToString()), 5), ui + " did not open");
            Ctrl(ui).CloseUI();
            // One frame lets the close take effect before the check.
            Play.Do("frame");
            Assert.False(Play.Active(ui.ToString()), ui + " did not close");
        }
    }

    // ---------- J22 ----------

    [Fact]
    public void J22_AudioMonoManagerLoopsMusicAtTheSliderVolumeAndItsButtonsShowAndHideTheSettings()
    {
        Play.Start(Play.NewData(), MainShown);
        // Builds a UI object under UIRoot, with a RectTransform plus the given components.
        GameObject Ui(string name, params System.Type[] t)
        {
            var go = new GameObject(name, new[] { typeof(RectTransform) }.Concat(t).ToArray());
            go.transform.SetParent(GameObject.Find("UIRoot").transform, false);
            return go;
        }
        Ui("btn_setting", typeof(Image), typeof(Button));
        var host = new GameObject("music", typeof(AudioSource));
        // The host is inactive while AudioMonoManager is added. Unity does not run its Awake or
        // OnEnable until activation, so every field is set first.
        host.SetActive(false);
        var m = host.AddComponent<AudioMonoManager>();
        m.music = new AudioClip { name = "bgm" };
        m.slider = Ui("slider", typeof(Slider)).GetComponent<Slider>();
        m.obj = Ui("settings");
        m.btn_close = Ui("btn_close", typeof(Image), typeof(Button)).GetComponent<Button>();
        m.btn_emptyClose = Ui("area1", typeof(Image), typeof(Button)).GetComponent<Button>();
        m.btn_emptyCloseTwo = Ui("area2", typeof(Image), typeof(Button)).GetComponent<Button>();
        m.btn_emptyCloseThree = Ui("area3", typeof(Image), typeof(Button)).GetComponent<Button>();
        m.btn_emptyCloseFour = Ui("area4", typeof(Image), typeof(Button)).GetComponent<Button>();
        m.switchDown = Ui("down", typeof(Image)).GetComponent<Image>();
        m.switchUp = Ui("up", typeof(Text)).GetComponent<Text>();
        // The slider is set before activation, so the first volume read is 0.3.
        m.slider.value = 0.3f;
        host.SetActive(true);
        Play.Do("wait 3");

        AudioSource source = host.GetComponent<AudioSource>();
        Assert.True(source.isPlaying && source.loop);
        Assert.Equal(0.3f, source.volume);
        // Moving the slider changes the volume at once. At 1 the up label is fully opaque and the
        // down image is at half alpha; at 0 it is the other way round.
        Play.Do("type UIRoot/slider 1");
        Assert.Equal(1f, source.volume);
        Assert.Equal((1f, 0.5f), (m.switchUp.color.a, m.switchDown.color.a));
        Play.Do("type UIRoot/slider 0");
        Assert.Equal((0.5f, 1f), (m.switchUp.color.a, m.switchDown.color.a));

        string[] parts = { "UIRoot/settings", "UIRoot/area1", "UIRoot/area2", "UIRoot/area3", "UIRoot/area4" };
        // btn_setting shows the settings object and all four empty areas. Each of the five close
        // targets hides all of them.
        foreach (string close in new[] { "UIRoot/btn_close", "UIRoot/area1", "UIRoot/area2", "UIRoot/area3", "UIRoot/area4" })
        {
            Play.Do("click UIRoot/btn_setting");   // the main panel has its own btn_setting
            Assert.All(parts, p => Assert.True(Play.Active(p)));
            Play.Do("click " + close);
            Assert.All(parts, p => Assert.False(Play.Active(p)));
        }
    }

    [Fact]
    public void J22_AudioManagerPlaysLoadedClipsAndBackgroundTracksStopEachOther()
    {
        Play.Start(Play.NewData(), MainShown);
        AudioManager audio = ManagerBase<AudioManager>.instance;
        // The playing sources on the shared UIRoot/AudioSource object.
        AudioSource[] Playing() => GameObject.Find("UIRoot/AudioSource").GetComponents<AudioSource>().Where(s => s.isPlaying).ToArray();

        Assert.True(Play.Until(() => Playing().Any(), 5));
        Assert.Equal("audio_main", Playing().Single().clip.name);   // the main screen's own background track
        audio.PlayMusic(Enum_audio.audio_login, true, true);   // not loaded yet: played once it is, and the main track stops
        Assert.True(Play.Until(() => Playing().Any(s => s.clip.name == "audio_login"), 5));
        // The login track is then the only one playing, and it loops.
        Assert.True(Playing().Single().loop);

        audio.PlayMusic(Enum_audio.audio_test, false, true);    // another background track stops the first
        Assert.True(Play.Until(() => Playing().Any(s => s.clip.name == "audio_test"), 5));
        Assert.Equal(new[] { "audio_test" }, Playing().Select(s => s.clip.name));

        // PlayMusicStr adds a track next to the background one instead of replacing it.
        audio.PlayMusicStr("audio_login", true);
        Assert.Equal(new[] { "audio_login", "audio_test" }, Playing().Select(s => s.clip.name).OrderBy(n => n));
        audio.StopMusicStr("audio_test");
        audio.StopMusic(Enum_audio.audio_login);
        Assert.Empty(Playing());
    }

    [Fact]
    public void J22_AudioManagerRestartsAPlayingBackgroundTrackWithoutACopy()
    {
        Play.Start(Play.NewData(), MainShown);
        AudioSource[] Playing() => GameObject.Find("UIRoot/AudioSource").GetComponents<AudioSource>().Where(s => s.isPlaying).ToArray();

        Assert.True(Play.Until(() => Playing().Any(), 5));
        ManagerBase<AudioManager>.instance.PlayMusic(Enum_audio.audio_main, true, true);   // the same background track again
        // Single shows that replaying the current background track does not start a second source.
        Assert.Equal("audio_main", Playing().Single().clip.name);
    }

    [Fact]
    public void J22_TestDrawCircleRebuildsTheTwoCircleOutlineWhenZIsReleased()
    {
        StandIn.Player.Reset();
        // Placeholder layout: a prefab name, then one line per object with its components and
        // field settings, where "." means the object itself. DrawCircle gets N=4.
        Place("prefab circle\ncircle: LineRenderer, DrawCircle(lr=.; N=4)\ncircle/test: Test_drawCircle(drawCircle=.; trs1=a; trs2=b)\ncircle/a\ncircle/b\n");
        var draw = GameObject.Find("circle").GetComponent<DrawCircle>();
        // No points exist before Z is pressed.
        Assert.Empty(Field<List<float>>(draw, "xNewPoints"));

        Play.Do("key Z", "key Z");   // a second rebuild starts from empty lists
        List<float> xs = Field<List<float>>(draw, "xNewPoints"), ys = Field<List<float>>(draw, "yNewPoints");
        // Fifteen x values rise from -1.3 to 2 and fall back, which traces the two-circle outline.
        Assert.Equal(new[] { -1.3f, -0.8f, -0.3f, 0.2f, 0.5f, 1f, 1.5f, 2f, 1.5f, 1f, 0.5f, 0.2f, -0.3f, -0.8f, -1.3f }, xs.Select(x => (float)System.Math.Round(x, 3)));
        // The y values start at 0, reach 1 at index 5 and -1 at index 9.
        Assert.Equal(0f, ys[0], 3);
        Assert.Equal(1f, ys[5], 3);
        Assert.Equal(-1f, ys[9], 3);
        Assert.Contains("circle points:-1.3,0,0 -0.8,0.87,0 -0.3,1,0 0.2,0.87,0 0.5,0.87,0 1,1,0 1.5,0.87,0 2,", StandIn.UiInput.Screen());
    }

    [Fact]
    public void J22_DropdownSampleShowsTheSelectionsOrTheError()
    {
        StandIn.Player.Reset();
        // Two TMP dropdowns, a label and a button whose onClick is wired to the sample's
        // OnButtonClick.
        Place("prefab sample\nsample: DropdownSample(text=label; dropdownWithoutPlaceholder=a; dropdownWithPlaceholder=b)\n"
            + "sample/label: TextMeshProUGUI\nsample/a: TMP_Dropdown\nsample/b: TMP_Dropdown\nsample/button: Image, Button(onClick=. OnButtonClick)\n");
        string Label() => GameObject.Find("sample/label").GetComponent<TextMeshProUGUI>().text;
        // With the dropdowns at 2 and 1, the button writes both values, joined by " - ".
        Play.Do("type sample/a 2", "type sample/b 1", "click sample/button");
        Assert.Equal("Selected values:\n2 - 1", Label());
        // A value of -1 in the placeholder dropdown counts as no selection and shows the error.
        Play.Do("type sample/b -1", "click sample/button");
        Assert.Equal("Error: Please make a selection", Label());
    }

    [Fact]
    public void J22_GameDynamicDepthSetsZFromYEachFrame()
    {
        StandIn.Player.Reset();
        var go = new GameObject("npc", typeof(BoxCollider2D));
        // A collider 2 high puts its bottom edge 1 below the position.
        go.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        go.transform.position = new Vector3(3, 2, 0);
        go.AddComponent<GameDynamicDepth>();
        StandIn.Player.Frame();
        // The checks fit z = (y - 1) × tan 36°, measured from the collider's bottom: y 2 gives tan
        // 36°, and y -1 gives -2 × tan 36°.
        Assert.Equal(Mathf.Tan(Mathf.Deg2Rad * 36), go.transform.position.z, 4);
        go.transform.position = new Vector3(3, -1, 0);
        StandIn.Player.Frame();
        Assert.Equal(-2 * Mathf.Tan(Mathf.Deg2Rad * 36), go.transform.position.z, 4);
    }

    [Fact]
    public void J22_MovieTurnsLandscapePlaysAndLoadsTheVersionSceneAtItsEnd()
    {
        StandIn.Player.Reset();
        var go = new GameObject("movie");
        // The object stays inactive until the player and clip are set, and playOnAwake is off, so
        // Movie itself starts playback.
        go.SetActive(false);
        var vp = go.AddComponent<VideoPlayer>();
        vp.clip = new VideoClip { name = "intro", length = 2 };
        vp.playOnAwake = false;
        go.AddComponent<Movie>().vp = vp;
        go.SetActive(true);
        Assert.True(vp.isPlaying);
        // Playback locks the screen to landscape with auto-rotation.
        Assert.Equal((ScreenOrientation.AutoRotation, true, true, false, false),
            (Screen.orientation, Screen.autorotateToLandscapeLeft, Screen.autorotateToLandscapeRight, Screen.autorotateToPortrait, Screen.autorotateToPortraitUpsideDown));
        // At 1.5 seconds the 2-second clip is still playing, so the scene has not changed. One
        // more second passes its end and loads Flow_version.
        Play.Do("wait 1.5");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Play.Do("wait 1");
        Assert.Equal("Flow_version", SceneManager.GetActiveScene().name);
        // Puts back portrait and its rotation settings so later tests start upright.
        Screen.orientation = ScreenOrientation.Portrait;
        Screen.autorotateToPortrait = Screen.autorotateToPortraitUpsideDown = true;
    }

    [Fact]
    public void J22_TextSpacingSpreadsTheLettersOfEachLineByItsAlignment()
    {
        StandIn.Player.Reset();
        List<UIVertex> Mesh(TextAnchor alignment)
        {
            var go = new GameObject("label", typeof(RectTransform), typeof(Text));
            Text text = go.GetComponent<Text>();
            text.text = "abc\nde";
            text.alignment = alignment;
            // Letter spacing of 10 is added to the 7 px glyphs, so each quad starts 17 px after
            // the one before.
            go.AddComponent<TextSpacing>()._textSpacing = 10;
            StandIn.Player.Frame();
            var stream = new List<UIVertex>();
            Field<VertexHelper>(text, "mesh").GetUIVertexStream(stream);
            return stream;
        }
        // one quad a character, 7 px wide, starting at x = -50 (a 100-wide rect); a quad's first corner is stream vertex 0 of 6
        float[] Lefts(List<UIVertex> s) => new[] { 0, 1, 2, 4, 5 }.Select(i => s[i * 6].position.x).ToArray();
        // Left-aligned lines start at -50: -50, -33, -16.
        Assert.Equal(new[] { -50f, -33f, -16f, -50f, -33f }, Lefts(Mesh(TextAnchor.UpperLeft)));
        // Centred lines shift by half the right-aligned shift: 15 instead of 30 for "abc", and 5
        // instead of 10 for "de".
        Assert.Equal(new[] { -65f, -48f, -31f, -55f, -38f }, Lefts(Mesh(TextAnchor.MiddleCenter)));
        Assert.Equal(new[] { -80f, -63f, -46f, -60f, -43f }, Lefts(Mesh(TextAnchor.UpperRight)));
    }

    [Fact]
    public void J22_MultiKeyDictionaryStoresUnderTwoKeys()
    {
        var d = new MultiKeyDictionary<string, int, string>();
        Assert.False(d.ContainsKey("a", 1));
        Assert.False(d.ContainsKey("a"));
        // Indexing by the first key alone creates its inner map, so assigning through it needs no
        // add call.
        d["a"][1] = "x";
        Assert.True(d.ContainsKey("a", 1));
        Assert.False(d.ContainsKey("a", 2));
        Assert.Equal("x", d["a"][1]);
    }

    [Fact]
    public void J22_AaaLogsOnItsFirstFrameAndDrawMapGridDoesNothing()
    {
        StandIn.Player.Reset();
        var logs = new List<string>();
        Application.LogCallback keep = (text, stack, type) => logs.Add(text);
        Application.logMessageReceived += keep;
        try
        {
            var go = new GameObject("aaa");
            go.AddComponent<DrawMapGrid>();
            go.AddComponent<AAA>().img_A = new GameObject("picture", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
            // Runs 0.2 seconds, several frames, yet only two lines appear: AAA logs "bbbb" and the
            // image's object name once, and DrawMapGrid logs nothing.
            StandIn.Player.Run(0.2f);
        }
        finally { Application.logMessageReceived -= keep; }
        Assert.Equal(new[] { "bbbb", "picture" }, logs);
    }
}
