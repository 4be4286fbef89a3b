/*
 * Sends network requests strictly one at a time through ServerManager. Send queues a request
 * unless its API id is already waiting or in flight. Each Update moves the head into the single
 * in-flight slot, shows the connect panel and passes the request on. A missing reply triggers a
 * resend after three seconds, and the request is abandoned on the fourth timeout. Receive clears
 * the in-flight slot when the id matches, drops waiting requests with the same id and always
 * broadcasts the response as an event.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    /// <summary>
    /// A request: the API id plus its argument array.
    /// </summary>
    public class netReq
    {
        public Enum_netApi id;
        public object[] objs;

        public netReq(Enum_netApi _id, object[] _objs)
        {
            id = _id;
            objs = _objs;
        }
    }
    public class netResponse
    {
        public Enum_netApi id;
        public object[] objs;

        public netResponse(Enum_netApi _id, object[] _objs)
        {
            id = _id;
            objs = _objs;
        }
    }


    public class NetManager : ManagerBase<NetManager>
    {
        public Queue<netReq> queue_net;
        /// <summary>
        /// Holds at most one request, because Update only fills it when it is empty.
        /// </summary>
        public Queue<netReq> queue_netIng;

        /// <summary>
        /// Counts sends of the current request, including the first one.
        /// </summary>
        private int netCount;
        private float netTime;
        private netReq nowNetApi;

        private bool isConnect;

        public override void Init()
        {
            base.Init();
            queue_net = new Queue<netReq>();
            queue_netIng = new Queue<netReq>();

            Connect();
        }

        #region 连接、断开

        public void Connect()
        {

        }
        public void DisConnect()
        {

        }
        #endregion



        public void Send(netReq req)
        {
            // Requests are deduplicated by id across both queues. A second request with the same
            // id is dropped along with its arguments.
            if (CheckQueue(queue_net, req.id) || CheckQueue(queue_netIng, req.id))
            {
                Debug.Log("已经在net队列里了");
                return;
            }

            queue_net.Enqueue(req);
        }

        public void Receive(netResponse response)
        {
            Debug.Log("收到请求:" + response.id);
            // Only a response matching the in-flight head clears it and resets the retry state.
            // Other responses are still broadcast below.
            if (queue_netIng.Count > 0 && queue_netIng.Peek().id == response.id)
            {
                queue_netIng.Clear();
                nowNetApi = null;
                netCount = 0;
                netTime = 0;

                // Closes the connect panel once a reply arrives.
                if (CtrlManager.instance.GetCtrl(Enum_ui.UIConnectPanel).isShow())
                {
                    UIManager.instance.BackUI();
                }
            }
            // Rebuilds the waiting queue without requests of this id and keeps the order of the
            // rest.
            if (CheckQueue(queue_net, response.id))
            {
                List<netReq> tempList = new List<netReq>(queue_net.ToArray());
                queue_net.Clear();
                for (int i = 0; i < tempList.Count; i++)
                {
                    if (tempList[i].id != response.id)
                        queue_net.Enqueue(tempList[i]);
                }
            }

            EventManager.instance.DoEvent(response.id, response.objs);
        }


        #region 循环发送网络请求

        /// <summary>
        /// Expected to be called once per frame. Timing comes from Time.deltaTime.
        /// </summary>
        public void Update()
        {
            if (queue_netIng.Count == 0)
            {
                if (queue_net.Count > 0)
                {
                    queue_netIng.Enqueue(queue_net.Dequeue());
                    nowNetApi = queue_netIng.Peek();

                    netCount++;
                    UIManager.instance.ForwardUI(CtrlManager.instance.GetCtrl(Enum_ui.UIConnectPanel));
                    ServerManager.instance.ReceiveData(nowNetApi);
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
                if (nowNetApi.id == queue_netIng.Peek().id)
                {
                    netTime += Time.deltaTime;
                    // Worked example: the first send sets netCount to 1. Just over 3 seconds later
                    // netCount becomes 2 and the request is resent, then 3 and another resend. The
                    // next timeout makes it 4, which is over 3, so both queues are cleared and
                    // DisConnect is called. That gives three sends in all.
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
                            DisConnect();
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
                            ServerManager.instance.ReceiveData(queue_netIng.Peek());
                        }
                    }
                }
            }
        }

        #endregion
        /// <summary>
        /// Linear scan. Only the id is compared, never the arguments.
        /// </summary>
        private bool CheckQueue(Queue<netReq> _queue, Enum_netApi netApi)
        {
            foreach (netReq req in _queue)
            {
                if (req.id == netApi)
                    return true;
            }
            return false;
        }
    }
}
