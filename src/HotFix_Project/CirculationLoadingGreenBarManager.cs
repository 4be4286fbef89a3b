/*
 * Starts a repeating timer loop for a building that has a timed post and shows the coins it earns
 * at the building's coordinate. LuHuoGreen_bar reads the building's current post levels, picks the
 * last listed post whose Post_Config has a positive transportTime, and passes that time and two
 * callbacks to GameManager's timer loop. allTimeLoopDic keeps the latest interval per building id:
 * RefreshUIOperateBtn overwrites it after a post changes, and one of the timer callbacks copies it
 * back into the running TimerLoop, so a new interval applies without restarting the loop. Init
 * must run first because it creates the dictionary.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Linq;

namespace HotFix_Project
{
    /// <summary>
    /// 建筑循环收益进度条管理
    /// </summary>

    public class CirculationLoadingGreenBarManager : ManagerBase<CirculationLoadingGreenBarManager>
    {
        /// <summary>
        /// Maps a building id to the transportTime its timer loop should use; an entry exists only
        /// after a loop has been started for that id.
        /// </summary>
        Dictionary<int, float> allTimeLoopDic;


        public override void Init()
        {
            base.Init();
            allTimeLoopDic = new Dictionary<int, float>();
        }

        public void StartGameLockLoadingGreen_bar(int id)
        {
            LuHuoGreen_bar(id);
        }

        public void RefreshUIOperateBtn(int id,int postType, int lv)
        {
            // The Post_Config key adds the parts instead of joining them: id 3, postType 200 and
            // lv 5 give 30000 + 200 + 5 = 30205.
            Post_Config post_config = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(id * 10000 + postType + lv);
            // Only buildings whose loop is already running get updated; for any other id this call
            // creates no entry.
            if (allTimeLoopDic.ContainsKey(id))
            {
                allTimeLoopDic[id] = post_config.transportTime;
            }
        }

        /// <summary>
        /// 炉火
        /// </summary>
        /// <param name="id"></param>
        private void LuHuoGreen_bar(int id)
        {
            Debug.Log("LuHuoGreen_bar");
            OperateBuildingItem crtBldData = ManagerBase<StrongholdManager>.instance.GetBuildingDataByID(id);

            Stronghold_Config strongholdConfig = ManagerBase<XmlManager>.instance.GetConfigData<Stronghold_Config>(id);//当前数据对应的配置文件数据

            // nameCoordinate is read as "x,y"; the first two parts are parsed as floats in the
            // reward callback to place the tip.
            string[] posStr = strongholdConfig.nameCoordinate.Split(',');

            // postType and postLv are parallel comma lists read by the same index; int.Parse
            // throws on any part that is not a number.
            int[] valuePostTypeList = strongholdConfig.postType.Split(',').Select(s => int.Parse(s)).ToArray();
            int[] valuePostLvList = strongholdConfig.postLv.Split(',').Select(s => int.Parse(s)).ToArray();

            float refreshTimer = 0;
            int hasTimePostType = -1;
            int maxLv = 0;


            // Maps each listed post type to the building's current level of that post. Types other
            // than the eight handled here keep -1 and are skipped, while a level of 0 is still
            // looked up. When several posts have a positive transportTime, the last one in the
            // list decides the interval.
            for (int i = 0; i < valuePostTypeList.Length; i++)
            {
                int curBuildingActPostLv = -1;
                if (valuePostTypeList[i] == (int)Enum_OperateType.LuHuo)
                    curBuildingActPostLv = crtBldData.buildingLuHuo;
                else if (valuePostTypeList[i] == (int)Enum_OperateType.YaoCai)
                    curBuildingActPostLv = crtBldData.buildingYaoCai;
                else if (valuePostTypeList[i] == (int)Enum_OperateType.JiuGang)
                    curBuildingActPostLv = crtBldData.buildingJiuGang;
                else if (valuePostTypeList[i] == (int)Enum_OperateType.GuWu)
                    curBuildingActPostLv = crtBldData.buildingGuWu;
                else if (valuePostTypeList[i] == (int)Enum_OperateType.LuoGu)
                    curBuildingActPostLv = crtBldData.buildingLuoGu;
                else if (valuePostTypeList[i] == (int)Enum_OperateType.WuQiJia)
                    curBuildingActPostLv = crtBldData.buildingWuQiJia;
                else if (valuePostTypeList[i] == (int)Enum_OperateType.TieZhan)
                    curBuildingActPostLv = crtBldData.buildingTieZhan;
                else if (valuePostTypeList[i] == (int)Enum_OperateType.KuangShi)
                    curBuildingActPostLv = crtBldData.buildingKuangShi;

                if (curBuildingActPostLv < 0)
                {
                    Debug.Log("continue: 111111" + id);
                    continue;
                }
                else
                {
                    Debug.Log("continue: 333333" + id);
                    Post_Config post_config = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(id * 10000 + valuePostTypeList[i] + curBuildingActPostLv);
                    if (post_config.transportTime > 0)
                    {
                        refreshTimer = post_config.transportTime;
                        hasTimePostType = valuePostTypeList[i];
                        maxLv = valuePostLvList[i];
                    }
                }
            }

            Debug.Log("refreshTimer: " + refreshTimer + "hasTimePostType: " + hasTimePostType + "maxLv: " + maxLv);

            // With no timed post there is no loop and no dictionary entry, so a later
            // RefreshUIOperateBtn for this id does nothing.
            if (hasTimePostType <= 0)
                return;

            // Declared before the call so the lambda below can capture it; it only holds the loop
            // once SetStrongholdRadialFillWithTimerLoop has returned.
            TimerLoop timerLoop = null;

            timerLoop = ManagerBase<GameManager>.instance.SetStrongholdRadialFillWithTimerLoop(id, refreshTimer, () =>
              {
                  // Copies the latest interval for this building into the loop, which is how
                  // RefreshUIOperateBtn changes reach a timer that is already running.
                  timerLoop.time = allTimeLoopDic[id];
              }, () =>
              {
                  // Adds the green-bar coins through the role's operate data and shows the amount
                  // returned as a "+n" tip at the building's coordinate.
                  int addCoin = ManagerBase<RoleManager>.instance.role.roleOperateData.AddGreenBarCoin(id);

                  int capacity;
                  int zhanLi;
                  // Recomputing also rewrites the building's own buildingCapacity and
                  // buildingZhanLi fields, so those stay in step with its current post levels.
                  crtBldData.ComputeBuildingCapacityAndZhanLi(out capacity, out zhanLi);

                  ManagerBase<UIManager>.instance.Show3DTip((string.Format("+{0}",addCoin)), new Vector2(float.Parse(posStr[0]), float.Parse(posStr[1])));

              });
            // Added after the loop starts; a second call for the same id starts another loop but
            // keeps the earlier value in the dictionary.
            if (!allTimeLoopDic.ContainsKey(id))
                allTimeLoopDic.Add(id, refreshTimer);

        }

       
       

    }
}
