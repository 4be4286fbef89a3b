/*
 * Decides where the game goes after startup loading finishes. Init registers every controller's
 * events and waits for the XML-done event. The atlas flag is already set, so only XML loading
 * holds back the move. CheckLoadNextScene then picks the flow editor, a test panel, or the login
 * scene. Update adds F1 to F3 debug shortcuts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

using ILRuntimeDemo.Hotfix.Factory;

namespace HotFix_Project
{
    public class HomeManager : ManagerBase<HomeManager>
    {
        private bool altasOK;
        private bool xmlOK;

        public override void Init()
        {
            base.Init();
            RegisterAll();
            EventManager.instance.AddEvent(Enum_eventID.EVENT_XML_DONE, OnXmlDown,false);
            // The atlas is treated as loaded right away. OnAltasDown is not registered here, so
            // the XML event alone triggers the move.
            altasOK = true;
        }
        private void RegisterAll()
        {
            Debug.Log("RegisterAll()");
            foreach (var item in CtrlManager.instance.dict_ctrl)
            {
                item.Value.RegisterEvent();
            }
        }
        private void OnXmlDown(object[] objs)
        {
            xmlOK = true;
            CheckLoadNextScene();
        }
        private void OnAltasDown(object[] objs)
        {
            altasOK = true;
            CheckLoadNextScene();
        }
        /// <summary>
        /// Each completion handler calls this method, and it only acts once both flags are true.
        /// </summary>
        private void CheckLoadNextScene()
        {
            if (xmlOK && altasOK)
            {
                Debug.Log("AAA" + GameRoot.uiroot.isTestScene);
                // The test-scene flag sends the game to the flow editor scene.
                if (GameRoot.uiroot.isTestScene)
                {
                    SceneLoadManager.instance.LoadNextScene(Enum_scene.Flow_editor,true);
                }
                else
                {
                    //测试场景跳转
                    string nowName = SceneManager.GetActiveScene().name;
                    Debug.Log(nowName);
                    // For scene names with this prefix, the text between the first and second
                    // underscore is parsed as an int. A value of 1 opens the loop-scroll panel and
                    // 2 opens the A* panel. Any other number opens nothing but still returns
                    // before login. int.Parse throws if that part is not numeric.
                    if (nowName.StartsWith("jyk_"))
                    {
                        int biaohao = int.Parse(nowName.Split('_')[1]);
                        switch (biaohao)
                        {
                            case 1:
                                UIManager.instance.ForwardUI(CtrlManager.instance.GetCtrl(Enum_ui.UICaseLoopScrollPanel)); break;
                            case 2:
                                UIManager.instance.ForwardUI(CtrlManager.instance.GetCtrl(Enum_ui.UICaseAStar2DPanel)); break;
                        }
                        return;
                    }
                    // Every other scene continues to the login flow.
                    SceneLoadManager.instance.LoadNextScene(Enum_scene.Flow_login,true);
                }


            }

        }

    
        public void Update()
        {
            if (Input.GetKeyUp(KeyCode.F1))
            {
                // F1 and F2 open the drawing panels, each with a fixed ID argument.
                UIManager.instance.ForwardUI(CtrlManager.instance.GetCtrl(Enum_ui.UIDrawingPanel),new object[] { 1000 });
            }
            if (Input.GetKeyUp(KeyCode.F2))
            {
                UIManager.instance.OpenUI(CtrlManager.instance.GetCtrl(Enum_ui.UIDrawingDetailPanel), new object[] { 1107 });
            }
            if (Input.GetKeyUp(KeyCode.F3))
            {
                // F3 replaces the last user's strong-legend entry for a fixed NPC key with a fresh
                // item. It fills listConfig with one post-config ID for each entry in the legend
                // config's arr_legType, then saves the role data.
                Dictionary<string, StrongLegendItem> Dict = RoleManager.instance.localData.dictRole[RoleManager.instance.localData.lastUserName].strongLegendData.dict_strongLegend;
                string npcid = "1000";
                if (!Dict.ContainsKey(npcid))
                {
                    // A null placeholder makes the key exist. It is overwritten two lines below.
                    Dict.Add(npcid, null);
                }
                int legendID = 1301;

                StrongLegendItem nitem = new StrongLegendItem(legendID);
                Dict[npcid] = nitem;
                var legconfig = XmlManager.instance.GetConfigData<LegendBuilding_Config>(legendID);
                for(int i = 0; i < legconfig.arr_legType.Length; i++)
                {
                    Post_LegendBuilding_Config legtype = XmlManager.instance.GetConfigData<Post_LegendBuilding_Config>(int.Parse(legconfig.arr_legType[i]));
                    Dict[npcid].listConfig.Add(legtype.ID);
                }
                RoleManager.instance.Save();

            }

        }
    }
}
