/*
 * Keeps the logged-in role's buildings (RoleOperateData.dictBulidingID_Operate, keyed by the
 * building ID as a string) in step with Stronghold_Config, and answers where and with which sprite
 * a building is drawn. A building whose attackRequire asks for no occupied building is the role's
 * from the start. Post IDs are building*10000 + postType + level.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    /// <summary>
    /// The manager's state is the role's operate data, read through RoleManager each call; none of
    /// its methods caches the dictionary, so a new role object is picked up at once.
    /// </summary>
    public class StrongholdManager : ManagerBase<StrongholdManager>
    {
        /// <summary>
        /// 登录时补齐角色缺少的据点数据
        /// </summary>
        public void UpdateRoleData()
        {
            Role role = ManagerBase<RoleManager>.instance.role;
            // A role without operate data gets an empty one here, so the loop below can fill it
            // from the config.
            if (role.roleOperateData == null)
            {
                role.roleOperateData = new RoleOperateData();
            }
            Dictionary<string, OperateBuildingItem> dict = role.roleOperateData.dictBulidingID_Operate;
            List<IConfig> configs = ManagerBase<XmlManager>.instance.GetConfigList<Stronghold_Config>();
            foreach (Stronghold_Config cfg in configs)
            {
                // Only missing IDs are added, so saved unlock state, level and resident of
                // existing buildings are kept, and entries whose config no longer exists stay.
                if (!dict.ContainsKey(cfg.ID.ToString()))
                {
                    // Only the first comma-separated entry of attackRequire is checked: "0,..."
                    // gives an unlocked building at level 1, "2,..." a locked one at level 0.
                    bool unlock = cfg.attackRequire.Split(',')[0] == "0";
                    dict.Add(cfg.ID.ToString(), new OperateBuildingItem(_buildingid: cfg.ID, _buildingUnlock: unlock, _buildingName: cfg.name, _buildingLv: unlock ? 1 : 0));
                }
            }
        }

        /// <summary>
        /// Returns the role's live dictionary, not a copy, so changing an item changes the saved
        /// data; roleOperateData must already exist, as UpdateRoleData makes sure.
        /// </summary>
        public Dictionary<string, OperateBuildingItem> GetBuildingData()
        {
            return ManagerBase<RoleManager>.instance.role.roleOperateData.dictBulidingID_Operate;
        }

        public OperateBuildingItem GetBuildingDataByID(int id)
        {
            OperateBuildingItem item;
            // Gives null for an ID that has no entry.
            GetBuildingData().TryGetValue(id.ToString(), out item);
            return item;
        }

        public int GetUnlockStrongholdCount()
        {
            int count = 0;
            // Counts over every entry, whatever its type.
            foreach (var item in GetBuildingData().Values)
            {
                if (item.buildingUnlock)
                {
                    count++;
                }
            }
            return count;
        }

        public bool IsUnlockStronghold(int id)
        {
            return IsUnlockStronghold(id.ToString());
        }

        public bool IsUnlockStronghold(string id)
        {
            OperateBuildingItem item;
            // An ID that has no entry counts as locked.
            return GetBuildingData().TryGetValue(id, out item) && item.buildingUnlock;
        }

        /// <summary>
        /// 0：观战进攻 1：连续战斗
        /// </summary>
        public int GetBuildingAtkType(int id)
        {
            return ManagerBase<XmlManager>.instance.GetConfigData<Stronghold_Config>(id).atkType;
        }

        public int GetStrongholdType(int id)
        {
            return ManagerBase<XmlManager>.instance.GetConfigData<Stronghold_Config>(id).function;
        }

        public Vector2 GetStrongholdPosAndRes(int id)
        {
            string key;
            // The sprite key is discarded here.
            return GetStrongholdPosAndRes(id, out key);
        }

        /// <summary>
        /// 据点当前在地图上的位置和图片：已解锁按等级，未解锁按地图图片
        /// </summary>
        public Vector2 GetStrongholdPosAndRes(int id, out string key)
        {
            OperateBuildingItem item = GetBuildingDataByID(id);
            // A building that is locked, or that has no entry at all, falls through to the
            // config's map image and map position.
            if (item != null && item.buildingUnlock)
            {
                return GetStrongholdPosAndResLV(id, item.buildingLv, out key);
            }
            Stronghold_Config cfg = ManagerBase<XmlManager>.instance.GetConfigData<Stronghold_Config>(id);
            key = cfg.mapImg;
            return StringUtils.ParsePos(cfg.mapImgPos);
        }

        public Vector2 GetStrongholdPosAndResLV(int id, int lv, out string resKey)
        {
            Stronghold_Config cfg = ManagerBase<XmlManager>.instance.GetConfigData<Stronghold_Config>(id);
            // imageLv1 is a comma list with one key per level: "a,b,c" with lv 2 gives "b"; lv
            // must be from 1 to the number of entries, or the index throws.
            resKey = cfg.imageLv1.Split(',')[lv - 1];
            return cfg.GetImagePos(lv);
        }

        public float GetStrongholdYAxisOffset(int id, int lv)
        {
            return ManagerBase<XmlManager>.instance.GetConfigData<Stronghold_Config>(id).GetYAxisOffset(lv);
        }

        public int DiscipleIDToStrongholdID(int id)
        {
            // The building is the ID's ten-thousands: 30105 / 10000 gives 3, with the remainder
            // dropped by integer division.
            return id / 10000;
        }

        public int CarriageIDToStrongholdID(int id)
        {
            return id / 10000;
        }

        public void UnlockStronghold(int id)
        {
            OperateBuildingItem item = GetBuildingDataByID(id);
            // Unknown or already unlocked buildings return before GameManager is told or the role
            // is saved, so repeated calls do nothing.
            if (item == null || item.buildingUnlock)
            {
                return;
            }
            item.buildingUnlock = true;
            // A level already above 0 is kept.
            if (item.buildingLv < 1)
            {
                item.buildingLv = 1;
            }
            ManagerBase<GameManager>.instance.UnlockStronghold(id.ToString());
            ManagerBase<RoleManager>.instance.Save();
        }

        public void UnlockAllStronghold()
        {
            // Buildings already unlocked are skipped by UnlockStronghold's guard, and the role is
            // saved once for each building newly unlocked.
            foreach (var item in GetBuildingData().Values)
            {
                UnlockStronghold(item.buildingid);
            }
        }

        /// <summary>
        /// 侠客入驻建筑
        /// </summary>
        public void SetBuildingXiaKeEnter(int bldID, int xiakeID)
        {
            // An unknown bldID gives null and throws here; unlike UnlockStronghold, these two do
            // not call RoleManager.Save.
            OperateBuildingItem item = GetBuildingDataByID(bldID);
            item.buildingXiaKe = true;
            item.XiaKeID = xiakeID;
        }

        public void ClearBuildingXiaKeEnter(int bldID)
        {
            OperateBuildingItem item = GetBuildingDataByID(bldID);
            item.buildingXiaKe = false;
            item.XiaKeID = 0;
        }

        /// <summary>
        /// 已解锁建筑的总产量
        /// </summary>
        public int GetAllBuildingCapacity()
        {
            // The total comes from GameCommon.GetAllPower; nothing in this method itself checks
            // which buildings are unlocked.
            return GameCommon.GetAllPower();
        }
    }
}
