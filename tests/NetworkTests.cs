/*
 * Tests the game's networking paths: the in-process request and reply through NetManager and
 * EventManager, the socket path from NetworkManager to a loopback game server, and the GM tool
 * link on port 6060. Each test starts a fresh game, then watches the result through EventManager
 * listeners or Unity log callbacks. Frames are advanced with Play.Until or Play.Do, or with
 * SocketUntil where replies come from socket threads and need real time. Log hooks, servers and
 * listeners are removed or stopped in finally blocks, so a failed assertion still undoes them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using HotFix_Project;
using UnityEngine;
using Xunit;

public class NetworkTests
{
    /// <summary>
    /// The start goal for Play.Start and Play.Until: the game counts as logged in once UIMainPanel
    /// is active.
    /// </summary>
    static bool MainShown() => Play.Active("UIMainPanel");

    /// <summary>Runs frames until the condition holds, giving the sockets (other threads) wall time.</summary>
    static bool SocketUntil(Func<bool> condition, double seconds = 5)
    {
        // A Stopwatch measures real time, not game time, because the socket threads run on the
        // clock. The condition is checked before each frame, so one that is already true returns
        // at once with no frame run.
        var clock = Stopwatch.StartNew();
        while (!condition())
        {
            // Returns false instead of throwing, so the caller's Assert.True reports its own
            // message.
            if (clock.Elapsed.TotalSeconds > seconds) return false;
            StandIn.Player.Frame();
            // The short sleep gives the socket threads time to run between frames.
            Thread.Sleep(5);
        }
        return true;
    }

    static int FreePort()
    {
        // Binding to port 0 makes the OS pick a free loopback port. The listener is stopped right
        // away so a server can then bind that port.
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    [Fact]
    public void J19a_RequestIsAnsweredByServerManagerAndRaisedAsItsEvent()
    {
        Play.Start(Play.NewData(), MainShown);
        CtrlBase connect = ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIConnectPanel);
        var replies = new List<object[]>();
        // Keeps each raised payload, so the test can check both the count and the contents.
        ManagerBase<EventManager>.instance.AddEvent(Enum_netApi.EVENT_LOGIN_REQ, objs => replies.Add(objs));

        ManagerBase<NetManager>.instance.Send(new netReq(Enum_netApi.EVENT_LOGIN_REQ, new object[] { "hero" }));
        ManagerBase<NetManager>.instance.Send(new netReq(Enum_netApi.EVENT_LOGIN_REQ, new object[] { "again" }));   // already queued: dropped
        // The connect panel shows while a request is in flight, and the reply has not been raised
        // yet.
        Assert.True(Play.Until(() => connect.isShow(), 1), "the connect panel did not open");
        Assert.Empty(replies);

        // The reply arrives in a later frame, within one second.
        Assert.True(Play.Until(() => replies.Count > 0, 1), "no reply was raised");
        // The extra second gives a second reply time to appear if the duplicate had been sent.
        // Single plus "hero" proves that only the first request was answered.
        Play.Do("wait 1");
        Assert.Equal("hero", Assert.Single(replies)[0]);
        // Once the answer arrives, the connect panel closes and the in-flight queue is empty.
        Assert.False(connect.isShow());
        Assert.Empty(ManagerBase<NetManager>.instance.queue_netIng);
    }

    /// <summary>
    /// A static method, so its delegate has a null Target.
    /// </summary>
    static void StaticListener(object[] objs) { }

    [Fact]
    public void J19a_ReplyReachesAListenerOnceBesideAStaticOne()
    {
        Play.Start(Play.NewData(), MainShown);
        EventManager events = ManagerBase<EventManager>.instance;
        int calls = 0;
        events.AddEvent(Enum_netApi.EVENT_LOGIN_REQ, StaticListener);   // no Target: dropped, not called
        events.AddEvent(Enum_netApi.EVENT_LOGIN_REQ, objs => calls++);

        ManagerBase<NetManager>.instance.Send(new netReq(Enum_netApi.EVENT_LOGIN_REQ, new object[] { "hero" }));
        Assert.True(Play.Until(() => calls > 0, 2), "no reply was raised");
        // The extra second makes sure the lambda is not raised a second time.
        Play.Do("wait 1");
        Assert.Equal(1, calls);
    }

    [Fact]
    public void J19a_ListenerThatRemovesALaterOneRunsOnce()
    {
        Play.Start(Play.NewData(), MainShown);
        EventManager events = ManagerBase<EventManager>.instance;
        int calls = 0;
        Action<object[]> later = objs => { };
        // This listener removes the next one while the event is being raised. The count checks
        // that changing the list during dispatch does not make the remover run twice.
        events.AddEvent(Enum_netApi.EVENT_LOGIN_REQ, objs => { calls++; events.RemoveEvent(Enum_netApi.EVENT_LOGIN_REQ, later); });
        events.AddEvent(Enum_netApi.EVENT_LOGIN_REQ, later);

        ManagerBase<NetManager>.instance.Send(new netReq(Enum_netApi.EVENT_LOGIN_REQ, new object[] { "hero" }));
        Assert.True(Play.Until(() => calls > 0, 2), "no reply was raised");
        Play.Do("wait 1");
        Assert.Equal(1, calls);
    }

    [Fact]
    public void J19a_ResponseWithNoRequestInFlightIsStillRaisedAsItsEvent()
    {
        Play.Start(Play.NewData(), MainShown);
        object[] reply = null;
        ManagerBase<EventManager>.instance.AddEvent(Enum_netApi.EVENT_LOGIN_REQ, objs => reply = objs);

        // Receive is called directly with no Send, and the event is raised in the same call. No
        // frame is run before the check.
        ManagerBase<NetManager>.instance.Receive(new netResponse(Enum_netApi.EVENT_LOGIN_REQ, new object[] { "push" }));
        // The ?. makes a missing reply fail the assertion instead of throwing.
        Assert.Equal("push", reply?[0]);
    }

    [Fact]
    public void J19a_UnansweredRequestIsRetriedEveryThreeSecondsAndDroppedAfterTheThirdTry()
    {
        Play.Start(Play.NewData(), MainShown);
        NetManager net = ManagerBase<NetManager>.instance;
        CtrlBase connect = ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIConnectPanel);
        int tries = 0;
        // Every attempt to send logs this exact text, so counting these lines counts the tries.
        Application.LogCallback count = (text, trace, type) => { if (text == "发送请求:" + Enum_netApi.Event_test2) tries++; };
        Application.logMessageReceived += count;
        try
        {
            net.Send(new netReq(Enum_netApi.Event_test2, null));   // ServerManager does not handle this id
            // Tries at 0, 3 and 6 seconds give three by 8.8 seconds, and the request is still
            // queued.
            Play.Do("wait 8.8");
            Assert.Equal(3, tries);
            Assert.Single(net.queue_netIng);

            // By 9.3 seconds, three seconds after the third try, the request is dropped from the
            // queue.
            Play.Do("wait 0.5");
            Assert.Empty(net.queue_netIng);
            Assert.False(connect.isShow(), "the connect panel stayed open after the request was dropped");
            // Four more seconds with no new try shows that a dropped request is not sent again.
            Play.Do("wait 4");
            Assert.Equal(3, tries);
        }
        finally { Application.logMessageReceived -= count; }
    }

    [Fact]
    public void J19b_NetworkManagerSendsAFrameAndRaisesTheServersReplyAsItsActionCode()
    {
        int port = FreePort();
        // Starts a game server on the free port, which answers requests.
        StandIn.GameServer.Start(port);
        try
        {
            Host.Start(Play.NewData());
            PlayerPrefs.SetInt("ServerPort", port);   // read by NetworkManager.Init at the game's start
            // The port preference is set before any frame runs, so the game's start reads it.
            Assert.True(Play.Until(MainShown));
            NetworkManager net = ManagerBase<NetworkManager>.instance;
            CtrlBase connect = ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIConnectPanel);
            // Starting the game does not connect; only Connect does.
            Assert.False(net.isConnect());

            net.Connect();
            // The connection completes on a socket thread, so real time is needed.
            Assert.True(SocketUntil(() => net.isConnect()), "no connection to the game server");
            string reply = null;
            ManagerBase<EventManager>.instance.AddEvent(ActionCode.Login, objs => reply = (string)objs[0]);
            // Sends a Login frame with a JSON body. The listener casts the first reply argument to
            // string.
            net.Send(new NetA(ActionCode.Login, "{\"userName\":\"侠客\"}"));
            Assert.True(SocketUntil(() => reply != null), "no reply frame");
            // The reply body matches the body that was sent.
            Assert.Equal("{\"userName\":\"侠客\"}", reply);
            Assert.True(Play.Until(() => !connect.isShow(), 1), "the connect panel stayed open");
            Assert.Empty(net.queue_netIng);
        }
        finally { StandIn.GameServer.Stop(); }
    }

    [Fact]
    public void J19b_FramesTheServerPushesWithNoRequestInFlightAreRaised()
    {
        int port = FreePort();
        // A plain listener lets the test write raw frames with Message.PackData itself.
        var server = new TcpListener(IPAddress.Loopback, port);
        server.Start();
        try
        {
            Host.Start(Play.NewData());
            PlayerPrefs.SetInt("ServerPort", port);
            Assert.True(Play.Until(MainShown));
            ManagerBase<NetworkManager>.instance.Connect();
            // Pending turns true once the game's connection attempt reaches the listener.
            Assert.True(SocketUntil(() => server.Pending()), "no connection to the game server");
            using Socket peer = server.AcceptSocket();
            int pushes = 0;
            // Interlocked keeps the count right even if the event is raised off the test thread.
            ManagerBase<EventManager>.instance.AddEvent(ActionCode.Test, objs => Interlocked.Increment(ref pushes));

            peer.Send(Message.PackData(ActionCode.Test, "news"));
            Assert.True(SocketUntil(() => pushes == 1), "the pushed frame was not raised");
            peer.Send(Message.PackData(ActionCode.Test, "more news"));
            // A second push checks that the receive loop keeps reading after the first frame.
            Assert.True(SocketUntil(() => pushes == 2), "receiving stopped after the push");
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void J20_GmCodeCallsAManagersPublicMethodButNoHiddenOne()
    {
        // Clears messages left by earlier tests, under the same lock every read here takes.
        lock (StandIn.GmTool.Received) StandIn.GmTool.Received.Clear();
        StandIn.GmTool.Start(6060);
        try
        {
            Play.Start(Play.NewData(), MainShown);
            // The game's DeviceInfo message shows that it has connected to the GM tool.
            Assert.True(SocketUntil(() => { lock (StandIn.GmTool.Received) return StandIn.GmTool.Received.Any(m => m.StartsWith("DeviceInfo:")); }), "the game did not connect to the GM tool");
            PropManager props = ManagerBase<PropManager>.instance;

            // Command layout: Code, class, method, then argument type and value after @. This
            // calls PropManager.AddAllProp with the int 7.
            StandIn.GmTool.Send("Code:PropManager:AddAllProp:Int@7");
            Assert.True(SocketUntil(() => props.GetPropCount(Enum_Prop.Coin) == 7), "the public method was not called");
            StandIn.GmTool.Send("Code:GMManager:AddCoin:Int@500");   // private
            // After a second the coin count is still 7, so the private method was not called.
            Play.Do("wait 1");
            Assert.Equal(7, props.GetPropCount(Enum_Prop.Coin));
        }
        finally { StandIn.GmTool.Stop(); }
    }

    [Fact]
    public void J20_GmToolClosingWithoutExitIsLetGo()
    {
        // The test plays the GM tool itself by listening on 6060.
        var tool = new TcpListener(IPAddress.Loopback, 6060);
        tool.Start();
        int heard = 0;
        // Counts the game's log line for each message it receives from the tool.
        Application.LogCallback count = (text, trace, type) => { if (text.StartsWith("从客户端接收到的消息:")) Interlocked.Increment(ref heard); };
        Application.logMessageReceived += count;
        try
        {
            Play.Start(Play.NewData(), MainShown);
            Socket game = null;
            var buffer = new byte[1024];
            // Accepts connections until one sends data. Connections that send nothing are closed
            // and skipped.
            Assert.True(SocketUntil(() =>
            {
                if (!tool.Pending()) return false;
                Socket s = tool.AcceptSocket();
                if (s.Receive(buffer) > 0) { game = s; return true; }   // the game's connection probe closes at once
                s.Close();
                return false;
            }), "the game did not connect to the GM tool");
            // The raw "Coin:5" command sets the coin count to 5.
            game.Send(System.Text.Encoding.UTF8.GetBytes("Coin:5"));
            Assert.True(SocketUntil(() => ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Coin) == 5));

            game.Close();   // the tool goes away without Exit
            // After the close, exactly one received-message log exists, so closing the socket
            // logged nothing more.
            Thread.Sleep(300);
            Assert.Equal(1, heard);
        }
        finally { Application.logMessageReceived -= count; tool.Stop(); }
    }

    [Fact]
    public void J20_GmToolSetsTheCoinGetsThePropListAndTheGmPanelOpensAndCloses()
    {
        lock (StandIn.GmTool.Received) StandIn.GmTool.Received.Clear();
        StandIn.GmTool.Start(6060);
        try
        {
            Play.Start(Play.NewData(), MainShown);
            // Returns the first message the game sent with the given prefix, or null.
            Func<string, string> sent = prefix => { lock (StandIn.GmTool.Received) return StandIn.GmTool.Received.FirstOrDefault(m => m.StartsWith(prefix)); };
            Assert.True(SocketUntil(() => sent("DeviceInfo:") != null), "the game did not connect to the GM tool");

            StandIn.GmTool.Send("Coin:500");
            Assert.True(SocketUntil(() => ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Coin) == 500));
            StandIn.GmTool.Send("GetProp");
            Assert.True(SocketUntil(() => sent("propinfo") != null), "no prop list");
            // The prop list holds entries in the form id:name:count followed by an underscore.
            // This one checks the coin at 500.
            Assert.Contains((int)Enum_Prop.Coin + ":铜币:500_", sent("propinfo"));

            var gm = (UIGMPanelCtrl)ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIGMPanel);
            // ForwardUI opens the GM panel without a GM tool command.
            ManagerBase<UIManager>.instance.ForwardUI(gm);
            Assert.True(Play.Until(() => gm.isShow(), 2), "the GM panel did not open");
            var drop = StandIn.Commands.Find("UIGMPanel/Center/drop_name").GetComponent<UnityEngine.UI.Dropdown>();
            Assert.Equal(new[] { "添加英雄", "添加物品" }, drop.options.Select(o => o.text));
            Assert.Equal("val3", StandIn.Commands.Find("UIGMPanel/Center/input_val3/Placeholder").GetComponent<UnityEngine.UI.Text>().text);
            // Adding item 1001 with 500 raises the coin count from 500 to 1000.
            Play.Do("type UIGMPanel/Center/drop_name 添加物品", "type UIGMPanel/Center/input_val1 1001", "type UIGMPanel/Center/input_val2 500", "click UIGMPanel/Center/btn_send");
            Assert.Equal(1000, ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Coin));
            Assert.False(KillerListController.instance.IsHaveKiller(1002));
            // The hero form uses only input_val1, the hero id 1002.
            Play.Do("type UIGMPanel/Center/drop_name 添加英雄", "type UIGMPanel/Center/input_val1 1002", "click UIGMPanel/Center/btn_send");
            Assert.True(KillerListController.instance.IsHaveKiller(1002));
            Play.Do("click UIGMPanel/Center/btn_exit");
            Assert.False(gm.isShow());
        }
        finally { StandIn.GmTool.Stop(); }
    }

    [Fact]
    public void J20_GmCoinSetToMoreCountsTheRiseTowardsTheCoinTask()
    {
        lock (StandIn.GmTool.Received) StandIn.GmTool.Received.Clear();
        StandIn.GmTool.Start(6060);
        try
        {
            Play.Start(Play.NewData(), MainShown);
            Assert.True(SocketUntil(() => { lock (StandIn.GmTool.Received) return StandIn.GmTool.Received.Any(m => m.StartsWith("DeviceInfo:")); }), "the game did not connect to the GM tool");
            StandIn.GmTool.Send("GotoTask:2");   // 累计获得500铜币
            Assert.True(SocketUntil(() => ManagerBase<TaskManager>.instance.GetCurrentTask()?.ID == 2));
            // Each increase counts toward the task. From a start of zero, 300 and then 100 make
            // the 400 checked below.
            StandIn.GmTool.Send("Coin:300");
            Assert.True(SocketUntil(() => ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Coin) == 300));
            StandIn.GmTool.Send("Coin:400");
            Assert.True(SocketUntil(() => ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Coin) == 400));
            Assert.Equal(400, ManagerBase<TaskManager>.instance.GetCurrentTask().GetCompleteCount());
        }
        finally { StandIn.GmTool.Stop(); }
    }
}
