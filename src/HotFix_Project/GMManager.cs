/*
 * Runs an optional remote GM (debug command) client that is enabled by a PlayerPrefs flag and
 * connects over TCP to the address stored under "IP" on port 6060. Init builds a device
 * description and starts a repeating timer that calls ConnectCallBack. Each attempt fires an
 * asynchronous probe connect, and on success BeginConnectCallBack opens a second, blocking socket
 * in Create, sends the device info and starts receiving. ReceiveCallBack runs on the socket
 * callback thread and only stores the text and sets a flag. Update then splits "Key:Value"
 * commands and ParseCode applies them to prop, task, stronghold and game managers, or invokes a
 * method by reflection.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using UnityEngine;


namespace HotFix_Project {
    public class GMManager : ManagerBase<GMManager> {
        public System.Func<bool> CreateTestAction;

        /// <summary>
        /// IP地址
        /// </summary>
        public string IP = "127.0.0.1";
        /// <summary>
        /// 端口号
        /// </summary>
        public int Port = 6060;
        /// <summary>
        /// 通讯buffer
        /// </summary>
        private byte[] buffer = new byte[1024 * 1024 * 3];
        /// <summary>
        /// 连接状态
        /// </summary>
        private bool isConnect = false;
        /// <summary>
        /// Device description built in Init and sent once as the first message after the session
        /// socket connects.
        /// </summary>
        private string info;
        /// <summary>
        /// 通讯socket
        /// </summary>
        private Socket socketSend;
        /// <summary>
        /// Short-lived probe socket used only to test reachability; it is closed once the probe
        /// connects.
        /// </summary>
        private Socket socketTest;

        public override void Init() {
            // In hotfix script mode the GM client stays idle and base.Init is never reached.
            if (GameRoot.uiroot.enum_scripts == UIRoot.Enum_scripts.hotfix) {
                return;
            }

            // GetInt returns 0 for a missing key, so GM stays off unless the "GM" preference was
            // set to a non-zero value.
            if (PlayerPrefs.GetInt("GM") == 0) {
                Debuger.Log(this, Color.green, "没有开启GM");
                return;
            }
            Debuger.Log(this, Color.green, "开启GM");
            base.Init();
            //deviceName  用户定义的设备名称。例如，“约翰的电话”
            //deviceModel 获取设备的型号（例如“iPhone3G”。）
            //deviceType 返回正在运行的设备的类型
            //graphicsDeviceName 获取图形设备名称，如Direct3D9
            //operatingSystem 获取操作系统的名称和版本
            //processorType  返回处理器的类型
            info = string.Format("DeviceInfo:{0}:{1}:{2}:{3}:{4}:{5}",
            SystemInfo.deviceName.ToString(),
            SystemInfo.deviceModel.ToString(),
            SystemInfo.deviceType.ToString(),
            SystemInfo.graphicsDeviceName.ToString(),
            SystemInfo.operatingSystem.ToString(),
            SystemInfo.processorType.ToString());
            // Retries the connection on a repeating timer with interval 2, and the direct call
            // below makes the first attempt without waiting for the first tick.
            ManagerBase<TimerManager>.instance.AddTimerLoop(2, ConnectCallBack);
            ConnectCallBack();
        }

        /// <summary>
        /// 定时执行连接回调
        /// </summary>
        /// <returns></returns>
        private bool ConnectCallBack() {
            // Once connected, each timer tick returns true at once without touching the network.
            if (isConnect) {
                return true;
            }
            // The address is reread from PlayerPrefs on every attempt, overriding the field's
            // default, and nothing is tried while it is empty.
            IP = PlayerPrefs.GetString("IP");
            if (string.IsNullOrEmpty(IP)) {
                return false;
            }
            // A fresh probe socket is created for every attempt.
            socketTest = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            var endpoint = new IPEndPoint(IPAddress.Parse(IP), Port);
            socketTest.BeginConnect(endpoint, BeginConnectCallBack, this);
            return false;
        }

        /// <summary>
        /// 异步建立连接回调
        /// </summary>
        /// <param name="ar"></param>
        private void BeginConnectCallBack(IAsyncResult ar) {
            // The probe only proves the server is reachable; it is closed, and the real session
            // uses a separate socket opened in Create.
            if (socketTest.Connected) {
                socketTest.Close();
                isConnect = true;
                Create();
            }
        }

        /// <summary>
        /// 客户端创建
        /// </summary>
        private void Create() {
            //给服务器发送连接请求
            try {
                Debuger.Log(this, Color.green, "socketSendCreate");
                // Guards against opening a second session socket while one is assigned.
                if (socketSend != null) {
                    return;
                }
                socketSend = new Socket(AddressFamily.InterNetwork,
                                    SocketType.Stream, ProtocolType.Tcp);
                IPEndPoint ip = new IPEndPoint(IPAddress.Parse(IP), Port);
                // Blocking connect, which runs on the probe's callback thread.
                socketSend.Connect(ip);
                Debug.Log("连接成功!");
                //接收客户端发送的消息
                socketSend.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None,
                ReceiveCallBack, null);

                // The device info is the first message the server sees, sent after receiving has
                // already started so no reply is missed.
                Send(info);
                isConnect = true;
            } catch (System.Exception ex) {
                Debug.Log(ex);
                Debug.Log("IP或者端口号错误...");
                return;
            }
        }

        /// <summary>
        /// Hand-off between the receive callback thread and Update: the callback writes msg, then
        /// sets isUpdate, and Update clears the flag and parses msg.
        /// </summary>
        private bool isUpdate;
        private string msg;
        /// <summary>
        /// 接收消息回调 异步中运行
        /// </summary>
        /// <param name="ar"></param>
        private void ReceiveCallBack(IAsyncResult ar) {
            if (!ar.IsCompleted) {
                return;
            }
            try {
                //获取消息
                msg = Encoding.UTF8.GetString(buffer, 0, socketSend.EndReceive(ar));
                isUpdate = true;

                // A zero-length read means the peer closed the connection; either that or any text
                // containing "Exit" tears the session down and stops receiving.
                if (msg.Length == 0 || msg.Contains("Exit")) {
                    Clear();
                    return;
                }
                Debug.Log("从客户端接收到的消息:" + msg);
                buffer = new byte[1024 * 1024 * 3];

                socketSend.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None,
                 ReceiveCallBack, null);
            } catch (Exception ex) {
                Debuger.Log(this, Color.red, ex);
            }
        }

        /// <summary>
        /// 每一次回调
        /// </summary>
        private void Update() {
            // Update does the parsing, so commands reach the game managers from Update rather than
            // from the socket thread.
            if (isUpdate) {
                isUpdate = false;

                if (!string.IsNullOrEmpty(msg)) {
                    // For example "Gold:100" splits into key "Gold" and value "100", and ParseCode
                    // also gets the full text for multi-part commands.
                    string[] messages = msg.Split(':');
                    // Text with no colon, such as "Ping", is ignored.
                    if (messages.Length < 2) {
                        return;
                    }
                    ParseCode(messages[0], messages[1], msg);
                }
            }
        }
        /// <summary>
        /// 客户端发送消息
        /// </summary>
        private void Send(string str) {
            // Send failures, including a null or closed socket, are swallowed, so callers such as
            // OnDisable never see an exception.
            try {
                byte[] sendBytes = Encoding.UTF8.GetBytes(str);
                socketSend.Send(sendBytes);
            } catch {

            }
        }
        private void Log(string str, object value) {
            Debuger.Log(this, Color.yellow, "GMSystem:{0}:{1}", str, value);
        }
        private void Log(string str) {
            Debuger.Log(this, Color.yellow, "GMSystem:{0}", str);
        }
        /// <summary>
        /// 断开链接
        /// </summary>
        private void OnDisable() {
            // "Exit" tells the server the client is going away before the socket is closed.
            Send("Exit");
            Debug.Log("销毁GM");
            if (socketSend != null) {
                socketSend.Close();
            }
        }
        /// <summary>
        /// Numeric values go through int.Parse, so a non-numeric value throws out of Update, and
        /// unknown keys are ignored.
        /// </summary>
        private void ParseCode(string key, string value, string msg) {
            switch (key) {
                case "Stronghold":
                    int idStronghold = int.Parse(value);
                    UnStronghold(idStronghold);
                    break;
                case "Mask":
                    int idMask = int.Parse(value);
                    ChangerMask(idMask);
                    break;
                case "Gold":
                    int gold = int.Parse(value);
                    AddGold(gold);
                    break;
                case "Coin":
                    int coin = int.Parse(value);
                    AddCoin(coin);
                    break;
                case "Code":
                    // The full message is re-split, e.g. "Code:UIShop:Open:Int@5:String@abc" gives
                    // class "UIShop", method "Open" and parameters "Int@5" and "String@abc" taken
                    // from index 3 onward.
                    string[] str = msg.Split(':');
                    List<string> parameters = new List<string>();
                    for (int i = 3; i < str.Length; i++) {
                        parameters.Add(str[i]);
                    }
                    if (parameters.Count == 0) {
                        DynamicLoadingCode(str[1], str[2]);
                    } else {
                        object[] parameterValues = parameters.ToArray();
                        DynamicLoadingCode(str[1], str[2], parameterValues);
                    }
                    break;
                case "GetProp":
                    GetProp();
                    break;
                case "AddProp":
                    AddProp(value);
                    break;
                case "GotoTask":
                    GotoTask(int.Parse(value));
                    break;
                case "AddAllProp":
                    AddAllProp(int.Parse(value));
                    break;
            }
        }
        private void AddCoin(int value) {
            Log("更改金币数值", value);
            ManagerBase<PropManager>.instance.Change(Enum_Prop.Coin, value);
        }
        private void AddGold(int value) {
            Log("更改元宝数值", value);
            ManagerBase<PropManager>.instance.Change(Enum_Prop.Gold, value);
        }

        private void GetProp() {
            // The reply is "propinfo" followed directly by the PropManager summary, with no
            // separator.
            Send("propinfo" + ManagerBase<PropManager>.instance.GetAllPropInfo());
        }
        private void AddProp(string str) {
            // The value is "id_amount", e.g. "AddProp:3_10" calls Change(3, 10).
            string[] value = str.Split('_');
            ManagerBase<PropManager>.instance.Change(int.Parse(value[0]), int.Parse(value[1]));
        }
        /// <summary>
        /// 添加所有道具
        /// </summary>
        /// <param name="value"></param>
        private void AddAllProp(int value) {
            ManagerBase<PropManager>.instance.AddAllProp(value);
        }
        /// <summary>
        /// 跳转修行界面
        /// </summary>
        /// <param name="taskID"></param>
        private void GotoTask(int taskID) {
            ManagerBase<TaskManager>.instance.GotoTask(taskID);
            // After the task jump the task panel controller is refreshed so it shows the new task
            // data.
            UITaskPanelCtrl ctrl = ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UITaskPanel) as UITaskPanelCtrl;
            ctrl.RefreshTaskData();
        }

        private void UnStronghold(int id) {
            // An id of 0 unlocks every stronghold, and any other id unlocks just that one.
            if (id == 0) {
                Log("解锁所有建筑");
                ManagerBase<StrongholdManager>.instance.UnlockAllStronghold();
            } else {
                Log("解锁建筑", id);
                ManagerBase<StrongholdManager>.instance.UnlockStronghold(id);
            }
        }
        private void ChangerMask(int id) {
            ManagerBase<GameManager>.instance.MaskExpand(id);
        }
        /// <summary>
        /// 连接异常_清理
        /// </summary>
        private void Clear() {
            // Clearing socketSend lets a later Create open a new session, and a new buffer is
            // allocated for it.
            if (socketSend != null) {
                socketSend.Close();
            }
            socketSend = null;
            buffer = new byte[1024 * 1024 * 3];
        }
        /// <summary>
        /// 动态热更脚本
        /// </summary>
        private static void DynamicLoadingCode(string classStr, string fun, params object[] args) {
            // The target must be a component on the GM object, looked up by its name inside the
            // HotFix_Project namespace.
            Component script = ManagerBase<GMManager>.instance.gameObject.GetComponent(string.Format("HotFix_Project.{0}", classStr));
            // The type is resolved by name, falling back to the found component's own type when no
            // loaded assembly matches.
            Type type = GetType(classStr);
            if (type == null && script != null) {
                type = script.GetType();
            }
            // Both are needed because the method is invoked on that component instance.
            if (type == null || script == null) {
                return;
            }
            // Matching ignores case but only finds public instance methods declared on the type
            // itself, not inherited ones.
            MethodInfo method = type.GetMethod(fun, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (method == null) {
                Debug.Log("没有获取到相应的函数！！");
                return;
            }

            //参数转换
            List<object> all = new List<object>();
            for (int i = 0; i < args.Length; i++) {
                object param = null;
                string[] valueChar = args[i].ToString().Split('@');
                string paramType = valueChar[0];
                string paramValue = valueChar[1];
                switch (paramType) {
                    case "String":
                        param = paramValue;
                        break;
                    case "Int":
                        param = int.Parse(paramValue);
                        break;
                    case "Flout":
                        param = float.Parse(paramValue);
                        break;
                }
                all.Add(param);
            }

            // Invoke's return value is logged, which is null for void methods.
            Debug.Log(method.Invoke(script, all.ToArray()));
        }

        /// <summary>
        /// Looks up a type across every loaded assembly, first by full name and then by simple
        /// name.
        /// </summary>
        public static Type GetType(string typeName) {
            Type type = null;
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            for (var i = 0; i < assemblies.Length; i++) {
                // Exact full-name pass, e.g. "HotFix_Project.GMManager".
                type = assemblies[i].GetType(typeName);
                if (type != null)
                    return type;
            }
            // Simple-name fallback, so "GMManager" also matches; the first assembly and type in
            // enumeration order wins.
            for (var i = 0; i < assemblies.Length; i++) {
                var types = assemblies[i].GetTypes();
                for (var i2 = 0; i2 < types.Length; i2++) {
                    if (types[i2].Name.Equals(typeName)) {
                        return types[i2];
                    }
                }
            }
            // Still null here when neither pass found a match.
            return type;

        }
    }
}
