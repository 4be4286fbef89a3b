/*
 * Runs the same one-request-at-a-time scheme over a TCP socket. Init reads the server endpoint
 * from PlayerPrefs and creates the socket, so it must run before Connect. Connect begins an
 * asynchronous connect, and its callback starts a receive loop in which Message parses each chunk
 * and calls OnProcessDataCallback for each message. Receive callbacks run on thread-pool threads
 * while Send and Update run on the game loop. For that reason every access to the two queues and
 * the retry state is done under a lock on queue_netIng.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;

namespace HotFix_Project
{
    public class NetworkManager : ManagerBase<NetworkManager>
    {
        public Queue<NetA> queue_net;
        public Queue<NetA> queue_netIng;

        private int netCount;
        private float netTime;
        private NetA nowNetApi;

        #region 连接部分

        private string IP;
        private int PORT;
        private Socket clientSocket;
        private Message msg;

        /// <summary>
        /// True only when the socket exists and reports itself connected.
        /// </summary>
        public bool isConnect()
        {
            if (clientSocket != null && clientSocket.Connected)
                return true;
            else
                return false;
        }

        #endregion
        #region MyRegion

        public override void Init()
        {
            base.Init();
            queue_net = new Queue<NetA>();
            queue_netIng = new Queue<NetA>();
            // The endpoint comes from saved PlayerPrefs keys, with built-in defaults used when
            // nothing is saved.
            IP = PlayerPrefs.GetString("ServerIP", "192.168.76.70");
            PORT = PlayerPrefs.GetInt("ServerPort", 7777);
            msg = new Message();
            clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        }

        #endregion


        #region 连接、断开
        public void Connect()
        {
            Debug.Log("Sockrt:Connect()");
            if (clientSocket != null && clientSocket.Connected)
            {
                Debug.Log("SOCKET已经连接过了");
                return;
            }

            try
            {
                // Only exceptions thrown synchronously are caught here. The outcome of the connect
                // is checked in ConnectCallBack.
                clientSocket.BeginConnect(IP, PORT, ConnectCallBack, null);
            }
            catch (Exception ex)
            {
                Debug.LogError("无法连接到服务器端，请检查您的网络！！" + ex);
            }
        }

        private void ConnectCallBack(IAsyncResult ar)
        {
            if (clientSocket.Connected)
            {
                // Reads into the Message buffer from StartIndex for up to RemainSize bytes, so
                // bytes already buffered stay in place for parsing.
                clientSocket.BeginReceive(msg.Data, msg.StartIndex, msg.RemainSize, SocketFlags.None, ReceiveCallback, null);
            }
            else
            {
                Debug.LogError("无法连接到服务器端，请检查您的网络！！2222222222");
            }
        }

        //接收到服务器端回调方法
        private void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                if (clientSocket == null || clientSocket.Connected == false)
                {
                    return;
                }
                // A zero-byte read means the peer closed the connection. The socket is closed and
                // no new receive starts.
                int count = clientSocket.EndReceive(ar);
                if (count == 0) { clientSocket.Close(); return; }
                // After parsing, a new BeginReceive keeps the loop going. Without it no further
                // data would be read.
                msg.ReadMessage(count, OnProcessDataCallback);
                //再次接收数据
                clientSocket.BeginReceive(msg.Data, msg.StartIndex, msg.RemainSize, SocketFlags.None, ReceiveCallback, null);
            }
            catch (Exception ex)
            {
                // Any failure in the loop is logged and the socket is closed, which ends
                // receiving.
                Debug.Log(ex);
                clientSocket.Close();
            }

        }
        private void OnProcessDataCallback(ActionCode actionCode, string data)
        {
            lock (queue_netIng)
            {
                // A reply with the in-flight action code frees the slot and resets the retry
                // counters, so Update can send the next request.
                if (queue_netIng.Count > 0 && queue_netIng.Peek().actionCode == actionCode)
                {
                    queue_netIng.Clear();
                    nowNetApi = null;
                    netCount = 0;
                    netTime = 0;
                }
                if (CheckQueue(queue_net, actionCode))
                {
                    List<NetA> tempList = new List<NetA>(queue_net.ToArray());
                    queue_net.Clear();
                    for (int i = 0; i < tempList.Count; i++)
                    {
                        if (tempList[i].actionCode != actionCode)
                            queue_net.Enqueue(tempList[i]);
                    }
                }
            }
            // Raised outside the lock, on the receiving thread.
            EventManager.instance.DoEvent(actionCode, data);
        }
        #endregion



        public void Send(NetA netA)
        {
            // Requests are refused, not queued, while disconnected, and the player sees a tip.
            if (clientSocket == null || !clientSocket.Connected)
            {
                Debug.Log("socket未正常连接");
                GameCommon.ShowTip(new object[] { 0, "socket未正常连接,请检查您的网络" });
                return;
            }
            // Locked because the receive thread also rebuilds queue_net.
            lock (queue_netIng)
            {
                if (CheckQueue(queue_net, netA.actionCode) || CheckQueue(queue_netIng, netA.actionCode))
                {
                    Debug.Log("已经在net队列里了");
                    return;
                }

                queue_net.Enqueue(netA);
            }
        }
        private bool CheckQueue(Queue<NetA> _queue, ActionCode actionCode)
        {
            foreach (NetA netA in _queue)
            {
                if (netA.actionCode == actionCode)
                    return true;
            }
            return false;
        }
        #region 循环发送网络请求

        public void Update()
        {
            lock (queue_netIng)
            {
                if (queue_netIng.Count == 0)
                {
                    if (queue_net.Count > 0)
                    {
                        queue_netIng.Enqueue(queue_net.Dequeue());
                        nowNetApi = queue_netIng.Peek();

                        netCount++;
                        UIManager.instance.ForwardUI(CtrlManager.instance.GetCtrl(Enum_ui.UIConnectPanel));

                        //发送请求
                        byte[] bytes = Message.PackData(nowNetApi.actionCode, nowNetApi.data);
                        // Synchronous send from the game loop while the lock is held.
                        clientSocket.Send(bytes);
                    }
                    else
                    {
                        netCount = 0;
                        netTime = 0;
                        nowNetApi = null;
                    }
                }
                else
                {
                    if (nowNetApi.actionCode == queue_netIng.Peek().actionCode)
                    {
                        netTime += Time.deltaTime;
                        // Same timing as NetManager: one send, two resends about 3 seconds apart,
                        // then on the fourth timeout everything is cleared. Here the socket is
                        // left open.
                        if (netTime > 3)
                        {
                            netCount++;
                            if (netCount > 3)
                            {
                                queue_net.Clear();
                                queue_netIng.Clear();
                                netCount = 0;
                                netTime = 0;
                                nowNetApi = null;
                                Debug.Log("连接3次异常,客户端主动断线");
                                if (CtrlManager.instance.GetCtrl(Enum_ui.UIConnectPanel).isShow())
                                {
                                    UIManager.instance.BackUI();
                                }

                            }
                            else
                            {
                                netTime = 0;
                                Debug.Log("超时3秒计数+1,并再次请求");
                                UIManager.instance.ForwardUI(CtrlManager.instance.GetCtrl(Enum_ui.UIConnectPanel));
                                byte[] bytes = Message.PackData(nowNetApi.actionCode, nowNetApi.data);
                                clientSocket.Send(bytes);
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }
}
