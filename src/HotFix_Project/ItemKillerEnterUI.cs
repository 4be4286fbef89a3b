/*
 * A list cell on the UIXiaKeEnterPanelCtrl panel that shows a killer's name, combat power, skill,
 * face sprite and the building the killer is stationed in. ChangeIndexID does not take the config
 * from listID. It reads the ID from the panel's crtKillerListData at the same index and passes the
 * matching RankList_Config to UpdateDataByCfg. xiakeEnterPanelCtrl is assigned from outside; while
 * it is null, visible cells stay active but their contents are never refreshed.
 */
using UnityEngine.UI;
using UnityEngine;

namespace HotFix_Project
{
    public class ItemKillerEnterUI : ItemBase
    {
        public Image img_namebg;
        public Button btn_select;
        public Text text_name;
        public Text text_zhanli;
        public Text text_ruzhu;
        public Text text_jineng;

        public UIXiaKeEnterPanelCtrl xiakeEnterPanelCtrl;

        public RankList_Config rankCfg;

        public override void Init()
        {
            base.Init();
            img_namebg = trs.Find("img_namebg").GetComponent<Image>();
            btn_select = trs.Find("btn_select").GetComponent<Button>();
            text_name = trs.Find("text_name").GetComponent<Text>();
            text_zhanli = trs.Find("text_zhanli").GetComponent<Text>();
            text_ruzhu = trs.Find("text_ruzhu").GetComponent<Text>();
            text_jineng = trs.Find("text_jineng").GetComponent<Text>();
        }

        public override void ChangeIndexID(int _index)
        {
            index = _index;

            trs.name = index.ToString();
            text_count.text = index.ToString();

            // listID is not null-checked here, unlike in ItemKiller, so it must be set before the
            // first call.
            if (_index < 0 || _index >= listID.Count)
            {
                trs.gameObject.SetActive(false);
                return;
            }

            trs.gameObject.SetActive(true);

            id = listID[_index];

            text_id.text = "id:" + id;

            // The cell index, not the id from listID, chooses the entry. For example, index 3
            // reads crtKillerListData[3] even when listID[3] holds a different id.
            if (xiakeEnterPanelCtrl != null && xiakeEnterPanelCtrl.crtKillerListData.Count > index)
            {
                int ID = xiakeEnterPanelCtrl.crtKillerListData[index].ID;

                RankList_Config cfg = ManagerBase<XmlManager>.instance.GetConfigData<RankList_Config>(ID);

                UpdateDataByCfg(cfg);
            }
        }

        public void UpdateDataByCfg(RankList_Config cfg)
        {
            rankCfg = cfg;

            string nameStr;
            // The default text stays when the killer is not entered, or when its building ID is
            // missing from the StrongholdManager building data.
            string ruzhuStr = "未入驻";
            {
                nameStr = cfg.name;
            }

            string zhanliStr;
            int ID = cfg.ID;
            {
                KillerDataItem killerData = KillerListController.instance.GetKillerDataItem(ID);
                zhanliStr = killerData.killerZhanLi.ToString();

                if (killerData.isEnter)
                {
                    int buildingID = killerData.buildingID;
                    // The building data is keyed by the ID as a string, so the int buildingID is
                    // converted before the lookup; an unknown ID only logs an error.
                    if (ManagerBase<StrongholdManager>.instance.GetBuildingData().ContainsKey(buildingID.ToString()))
                    {
                        Stronghold_Config cfgStrongHold = ManagerBase<XmlManager>.instance.GetConfigData<Stronghold_Config>(buildingID);
                        ruzhuStr = cfgStrongHold.name;
                    }
                    else
                    {
                        Debug.LogError("+++ 侠客入驻的建筑ID无效！！！ 建筑ID：  " + buildingID);
                    }
                }
            }

            string jinengStr;
            {
                jinengStr = cfg.skill;
            }

            {
                // The face sprite comes from the altas_List atlas, whether or not the killer is
                // entered.
                string spriteName = cfg.face;
                ManagerBase<SpriteManager>.instance.SetImgSprite(img_icon, Enum_Altas.altas_List.ToString(), spriteName);
            }


            text_name.text = nameStr;
            text_zhanli.text = zhanliStr;
            text_ruzhu.text = ruzhuStr;
            text_jineng.text = jinengStr;
        }
    }
}
