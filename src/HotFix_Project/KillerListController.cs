/*
 * Reads and updates the player's roster of list heroes, keyed by string ids, against
 * RankList_Config data. RefreshKillerListData marks heroes that may be unlocked, UnlockKiller
 * makes them owned, and RefreshAllKillerZhanLi recomputes each owned hero's power;
 * GetKillerEnterListData runs both before sorting. Stationing needs OpenXiaKeEnterPanel first,
 * since it records the building that XiaKeEnterBuilding later fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace HotFix_Project
{
    public class KillerListController
    {
        private static KillerListController _instance;

        public static KillerListController instance
        {
            get
            {
                if (_instance == null) _instance = new KillerListController();
                return _instance;
            }
        }

        #region KillerListData

        private KillerListData GetKillerListData()
        {
            return ManagerBase<RoleManager>.instance.role.killerListData;
        }

        public List<KillerDataItem> GetKillerList()
        {
            return ManagerBase<RoleManager>.instance.role.killerListData.dictID_KillerData.Values.ToList();
        }
        
        public List<KillerDataItem> GetHaveKillerList()
        {
            var killerList = ManagerBase<RoleManager>.instance.role.killerListData.dictID_KillerData.Values.ToList();
            var killerhaveList = new List<KillerDataItem>();
            foreach (var killer in killerList)
            {
                if (killer.isHave)
                {
                    killerhaveList.Add(killer);
                }
            }
            return killerhaveList;
        }
        
        /// <summary>
        /// 没有在县府校场等面板使用的风云榜英雄列表，传出去的数据做了判断
        /// </summary>
        /// <returns></returns>
        public List<KillerDataItem> GetKillerEnterListData()
        {
            RefreshKillerListData();
            RefreshAllKillerZhanLi();
            // OrderBy on a bool puts heroes not yet stationed before stationed ones, and within
            // each group higher power comes first.
            return GetHaveKillerList().OrderBy(o => o.isEnter).ThenByDescending(zl => zl.killerZhanLi).ToList();
        }

        public bool IsHaveKiller(int _id)
        {
            // Ids are looked up as strings; an unknown id counts as not owned.
            return GetKillerListData().dictID_KillerData.ContainsKey(_id.ToString())
                   && GetKillerListData().dictID_KillerData[_id.ToString()].isHave;
        }

        public void SetKillerGetatable(int _id)
        {
            if (GetKillerListData().dictID_KillerData.ContainsKey(_id.ToString()))
                GetKillerListData().dictID_KillerData[_id.ToString()].isGetatable = true;
        }

        /// <summary>
        /// 解锁属性加成刷新
        /// </summary>
        /// <param name="_id"></param>
        public void UnlockKiller(int _id)
        {
            if (GetKillerListData().dictID_KillerData.ContainsKey(_id.ToString()))
                GetKillerListData().dictID_KillerData[_id.ToString()].isHave = true;
            // Runs even when the id is not found, and is called with 0 after the ownership flag
            // changes.
            ManagerBase<RoleManager>.instance.role.roleOperateData.AddBuildingsZhanLi(0);
        }

        #endregion

        #region RankList_Config

        public List<RankList_Config> GetAllKillerConfig()
        {
            return ManagerBase<XmlManager>.instance.GetConfigList<RankList_Config>().Cast<RankList_Config>().ToList();
        }

        /// <summary>
        /// Each hero that may be unlocked but is not owned yet yields its config, and the result is
        /// sorted by rankId from highest to lowest.
        /// </summary>
        public List<RankList_Config> GetCanHaveKillers()
        {
            var list = new List<RankList_Config>();
            var killers = GetKillerList();
            foreach (var killer in killers)
                if (killer.isGetatable && !killer.isHave)
                {
                    var id = killer.ID;
                    var rank = ManagerBase<XmlManager>.instance.GetConfigData<RankList_Config>(id);
                    list.Add(rank);
                }

            return list.OrderByDescending(o => o.rankId).ToList();
        }
        #endregion

        /// <summary>
        /// 刷新是否可解锁
        /// 风云英雄解锁需求通过XmlDal中SetKillerGetatable()设置
        /// </summary>
        public void RefreshKillerListData()
        {
            // Only heroes not yet unlockable are checked, so this method never clears a flag that
            // is already true. requireType 0 unlocks at once; 1 waits on a reached task and 2 on
            // an unlocked stronghold, both keyed by require; 3 is left for SetKillerGetatable, and
            // other values change nothing.
            foreach (var killer in GetKillerListData().dictID_KillerData)
                //由前提开启的onGetable不必判断
                if (!killer.Value.isGetatable)
                {
                    var id = killer.Value.ID;
                    var rank = ManagerBase<XmlManager>.instance.GetConfigData<RankList_Config>(id);
                    var requireType = rank.requireType;
                    var requireParam = rank.require;
                    switch (requireType)
                    {
                        case 0:
                            killer.Value.isGetatable = true;
                            break;
                        case 1:
                            var taskCanGet = ManagerBase<TaskManager>.instance.GetTaskIsReach(requireParam);
                            killer.Value.isGetatable = taskCanGet;
                            break;
                        case 2:
                            var enterCanGet = ManagerBase<StrongholdManager>.instance.IsUnlockStronghold(requireParam);
                            killer.Value.isGetatable = enterCanGet;
                            break;
                        case 3:
                            //前提开启
                            break;
                        default:
                            break;
                    }
                }
        }

        public void RefreshAllKillerZhanLi()
        {
            var buildingsZhanLi = ManagerBase<RoleManager>.instance.role.roleOperateData.buildingsZhanLiSum;
            //攻防加成
            float ratio = 1;
            // Const_Config entry 6 supplies the shared multiplier noWorkLiLiang.
            var constConfig = ManagerBase<XmlManager>.instance.GetConfigData<Const_Config>(6);
            
            var noWorkLiLiang = constConfig.value;

            // The ratio starts at 1 and adds the fourth comma-separated field of addRatio for
            // every owned hero, so each owned hero raises every hero's power; two heroes with 0.1
            // and 0.2 give 1.3.
            var haveKillers = GetHaveKillerList();
            foreach (var killer in haveKillers)
            {
                int id = killer.ID;
                float killerRatio = Convert.ToSingle(ManagerBase<XmlManager>.instance.GetConfigData<RankList_Config>(id)
                    .addRatio.Split(',')[3]);
                ratio += killerRatio;
            }

            foreach (var killer in haveKillers)
            {
                int id = killer.ID;
                //基础属性
                var rank = ManagerBase<XmlManager>.instance.GetConfigData<RankList_Config>(id);
                // Power is atk × hp × buildingsZhanLiSum × ratio × noWorkLiLiang, computed in
                // double, made positive and capped at int.MaxValue before the cast to int; atk 10,
                // hp 100, sum 5, ratio 1.3 and multiplier 2 give 13000.
                int killerAtk = rank.atk;
                int killerHp = rank.hp;
                //武力中心值
                double center = (double)killerAtk * killerHp * buildingsZhanLi * ratio * noWorkLiLiang;
                killer.killerZhanLi = (int)Math.Min(Math.Abs(center), int.MaxValue);
            }
        }

        public KillerDataItem GetKillerDataItem(int _id)
        {
            // Unlike IsHaveKiller, no key check is made, so callers must pass an id present in the
            // roster.
            return GetKillerListData().dictID_KillerData[_id.ToString()];
        }

        private int crtBldID;

        public void OpenXiaKeEnterPanel(int _crtBldID)
        {
            // The building id is kept for XiaKeEnterBuilding and also passed to the panel as its
            // argument.
            crtBldID = _crtBldID;
            ManagerBase<UIManager>.instance.ForwardUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIXiaKeEnterPanel), new object[] { crtBldID }, null, false);
        }

        /// <summary>
        /// This method and SetXiaKeEnterBuilding update only the hero side; the building side is
        /// kept by StrongholdManager.
        /// </summary>
        public void ClearXiaKeEnter(int _xiakeID)
        {
            var xiaKe = GetKillerDataItem(_xiakeID);
            xiaKe.isEnter = false;
            xiaKe.buildingID = 0;
        }

        public void SetXiaKeEnterBuilding(int _xiakeID, int _bldID)
        {
            var xiaKe = GetKillerDataItem(_xiakeID);
            xiaKe.isEnter = true;
            xiaKe.buildingID = _bldID;
        }

        /// <summary>
        /// Moves a hero into the building chosen in OpenXiaKeEnterPanel and keeps hero and building
        /// links paired. A hero already in that building ends the call with nothing saved. A hero
        /// stationed elsewhere has its old building cleared, and a hero already in the target
        /// building is cleared from it. Then both sides are linked and the role is saved.
        /// </summary>
        public void XiaKeEnterBuilding(int _xiakeID)
        {
            var xiaKe = GetKillerDataItem(_xiakeID);
            //该侠客已进驻，且进驻的建筑不是此建筑
            if (xiaKe.isEnter)
            {
                if (xiaKe.buildingID == crtBldID)
                    return;
                var prebldID = xiaKe.buildingID;
                ManagerBase<StrongholdManager>.instance.ClearBuildingXiaKeEnter(prebldID);
            }

            //选中的建筑有侠客进驻，将其清空
            var crtBld = ManagerBase<StrongholdManager>.instance.GetBuildingDataByID(crtBldID);
            if (crtBld.buildingXiaKe)
            {
                var xiaKePreenter = crtBld.XiaKeID;
                ClearXiaKeEnter(xiaKePreenter);
            }

            ManagerBase<StrongholdManager>.instance.SetBuildingXiaKeEnter(crtBldID, _xiakeID);
            SetXiaKeEnterBuilding(_xiakeID, crtBldID);
            ManagerBase<RoleManager>.instance.Save();
        }
    }
}
