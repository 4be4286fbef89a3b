/*
 * A recycled list cell that shows one killer entry from RankList_Config. Init looks up the child
 * widgets by name and wires the icon button. ChangeIndexID maps a list index to a config id and
 * passes that config to UpdateDataByCfg. UpdateDataByCfg picks the name, sprite, rank text and
 * icon material from the KillerDataItem that KillerListController holds for the entry. ShowInfo
 * opens UIKillerInfoPanel with the stored rankCfg, but only when that entry's isGetatable is true.
 */
using UnityEngine.UI;
using UnityEngine;
using System;
using DG.Tweening;
using ILRuntime.Runtime;


namespace HotFix_Project
{
    public class ItemKiller:ItemBase
    {
        public Button btn_killer;
        public Image img_bgframe;
        public Image img_info;
        public Text text_name;
        public Text text_rankId;

        public RankList_Config rankCfg;

        public override void Init()
        {
            base.Init();
            btn_killer = trs.Find("img_icon").GetComponent<Button>();
            img_bgframe = trs.Find("img_bgframe").GetComponent<Image>();
            img_info = trs.Find("img_info").GetComponent<Image>();
            text_name = trs.Find("text_name").GetComponent<Text>();
            text_rankId = trs.Find("text_rankId").GetComponent<Text>();
            // Cells whose grandparent is named trs_zhaomu get no click handler, so tapping their
            // icon does nothing.
            if (trs.parent.parent.name != "trs_zhaomu")
            {
                btn_killer.onClick.AddListener(ShowInfo);
            }
        }

        private void ShowInfo()
        {
            // rankCfg is set by ChangeIndexID or UpdateDataByCfg, so one of them must have run
            // before the first click.
            if (KillerListController.instance.GetKillerDataItem(rankCfg.ID).isGetatable)
            {
                ManagerBase<UIManager>.instance.OpenUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIKillerInfoPanel), new object[] { rankCfg });
            }
        }

        //更新刷新index显示
        public override void ChangeIndexID(int _index)
        {
            Debug.Log("idnex: "+ _index);
            index = _index;
            trs.name = index.ToString();
            text_count.text = index.ToString();

            // A missing list or an out-of-range index hides the cell instead of throwing. For
            // example, with 5 ids, index 5 or -1 deactivates the cell after trs.name and
            // text_count already show that index.
            if (listID == null || _index < 0 || _index >= listID.Count)
            {
                trs.gameObject.SetActive(false);
                return;
            }

            trs.gameObject.SetActive(true);

            id = listID[_index];

            text_id.text = "id:" + id;

            RefreshImgs();

            rankCfg = ManagerBase<XmlManager>.instance.GetConfigData<RankList_Config>(id);

            UpdateDataByCfg(rankCfg);

            
        }

        public void UpdateDataByCfg(RankList_Config cfg)
        {
            rankCfg = cfg;

            int ID = rankCfg.ID;
            KillerDataItem killerData = KillerListController.instance.GetKillerDataItem(ID);

            string spriteName;
            string nameStr;
            string rankId = cfg.rankId.ToString();

            // When isGetatable is false, the cell shows the Killer_img_weizhi sprite and "????" in
            // place of the config's halfModel and name.
            if (killerData.isGetatable)
            {
                spriteName = cfg.halfModel;
                nameStr = cfg.name;
            }
            else
            {
                spriteName = Enum_Killer.Killer_img_weizhi.ToString();
                    nameStr = "????";
            }



            //rankId大于100，则隐藏
            if ((rankId.ToInt32()) > 100) 
            {
                text_rankId.text = "?";
                Debug.Log("222222222222222222222222222222222");
            }
            else
            {
                text_rankId.text = rankId;

                Debuger.Log(this, Color.cyan, "rankid:"+ rankId);
            }

            ManagerBase<SpriteManager>.instance.SetImgSprite(img_icon,Enum_Altas.altas_Killer.ToString(), spriteName);

            text_name.text = nameStr;

            //检查是否为主角控制的侠客
            if (KillerListController.instance.IsHaveKiller(cfg.ID))
            {
                string currentLanguage = text_name.text;
                text_name.text = currentLanguage;
                img_icon.material = null;
            }
            else
            {
                if (killerData.isGetatable)// 如果是已解锁待升级，则要变灰
                {
                    Material material = ManagerBase<MaterialManager>.instance.GetMaterial("material_grey");

                    img_icon.material = material;
                    Debug.Log("已解锁未获得："+ material);
                }
            }
        }

        /// <summary>
        /// Clears any material UpdateDataByCfg set, such as material_grey.
        /// </summary>
        public void UpdateMaterial()
        {
            img_icon.material = null;
        }

    }

}
