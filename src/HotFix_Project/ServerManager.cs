/*
 * Stands in for a server inside the client. For four known API ids, ReceiveData wraps the
 * request's objs in a netResponse with the same id. SendData hands that response to
 * NetManager.Receive after 0.1 seconds. Any other id gets no response.
 */
using UnityEngine;
using System.Collections;

namespace HotFix_Project
{
    public class ServerManager : ManagerBase<ServerManager>
    {

        /// <summary>
        /// This field is overwritten by each request, but each coroutine receives its own reference
        /// as an argument, so a later request does not change a pending reply.
        /// </summary>
        netResponse response;
        public override void Init()
        {
            base.Init();

        }

        public void ReceiveData(netReq req)
        {
            Debug.Log("发送请求:" + req.id);
            switch (req.id)
            {
                case Enum_netApi.Event_test1:
                    response = new netResponse(Enum_netApi.Event_test1, req.objs);
                    StartCoroutine(SendData(response));
                    break;
                case Enum_netApi.EVENT_GET_VERSION:
                    response = new netResponse(Enum_netApi.EVENT_GET_VERSION, req.objs);
                    StartCoroutine(SendData(response));
                    break;
                case Enum_netApi.EVENT_LOGIN_REQ:
                    response = new netResponse(Enum_netApi.EVENT_LOGIN_REQ, req.objs);
                    StartCoroutine(SendData(response));
                    break;
                case Enum_netApi.Event_CreateRole_REQ:
                    response = new netResponse(Enum_netApi.Event_CreateRole_REQ, req.objs);
                    StartCoroutine(SendData(response));
                    break;
            }
        }

        public IEnumerator SendData(netResponse response)
        {
            yield return new WaitForSeconds(.1f);
            ManagerBase<NetManager>.instance.Receive(response);
        }

    }
}
