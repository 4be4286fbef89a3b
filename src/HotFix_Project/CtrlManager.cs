/*
 * Builds one controller object for each UI panel and stores it in dict_ctrl under its Enum_ui
 * value. It then copies every entry into UIManager.instance.allUI, using the enum name as a string
 * key. Init has to run before GetCtrl, because dict_ctrl is only created there and CreatCtrls adds
 * into it. Other managers, DialogManager among them, get panel controllers through GetCtrl rather
 * than constructing their own, so each panel is backed by a single controller instance.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    public class CtrlManager : ManagerBase<CtrlManager>
    {
        /// <summary>
        /// Holds exactly one controller per registered panel id. CreatCtrls fills it once, and
        /// after that it is only read.
        /// </summary>
        public Dictionary<Enum_ui, CtrlBase> dict_ctrl;

        public override void Init()
        {
            base.Init();

            // Created before CreatCtrls runs, because that method adds straight into this
            // dictionary.
            dict_ctrl = new Dictionary<Enum_ui, CtrlBase>();

            CreatCtrls();
        }

        /// <summary>
        /// Every controller is constructed up front, in one pass. Dictionary.Add throws
        /// ArgumentException if an Enum_ui key is added twice, so each panel id may appear only
        /// once in the Add calls below.
        /// </summary>
        public void CreatCtrls()
        {
            // A new panel needs both a construction here and a matching dict_ctrl.Add below. A
            // controller that is constructed but never added cannot be reached through GetCtrl and
            // is not listed in UIManager.allUI.
            UITestPanelCtrl testPanelCtrl = new UITestPanelCtrl();

            UIDrawingDetailPanelCtrl drawingDetailPanelCtrl = new UIDrawingDetailPanelCtrl();
            UIDrawingPanelCtrl drawingPanelCtrl = new UIDrawingPanelCtrl();
            UIKillerInfoPanelCtrl killerInfoPanelCtrl = new UIKillerInfoPanelCtrl();
            UITuzhiPanelCtrl tuzhiPanelCtrl = new UITuzhiPanelCtrl();
            UIStrongLegendPanelCtrl strongLegendPanelCtrl = new UIStrongLegendPanelCtrl();
            UIRankPanelCtrl rankPanelCtrl = new UIRankPanelCtrl();
            UIBattleEndPanelCtrl battleEndPanelCtrl = new UIBattleEndPanelCtrl();
            UIADPanelCtrl adPanelCtrl = new UIADPanelCtrl();
            UIFullScreenMaskPanelCtrl fullScreenMaskPanelCtrl = new UIFullScreenMaskPanelCtrl();
            UIGuideStrongholdPanelCtrl guideStrongholdPanelCtrl = new UIGuideStrongholdPanelCtrl();
            UIClickUIPanelCtrl clickUIPanelCtrl = new UIClickUIPanelCtrl();
            UIXiaKeEnterPanelCtrl xiaKeEnterPanelCtrl = new UIXiaKeEnterPanelCtrl();
            UICommonTipPanelCtrl commonTipPanelCtrl = new UICommonTipPanelCtrl();
            UIKillerListPanelCtrl killerListPanelCtrl = new UIKillerListPanelCtrl();
            UICaseAStar2DPanelCtrl caseAStar2DPanelCtrl = new UICaseAStar2DPanelCtrl();
            UICaseLoopScrollPanelCtrl caseLoopScrollPanelCtrl = new UICaseLoopScrollPanelCtrl();
            UIWatchPanelCtrl watchPanelCtrl = new UIWatchPanelCtrl();
            UITaskPanelCtrl taskPanelCtrl = new UITaskPanelCtrl();
            UIJYKPanelCtrl jYKPanelCtrl = new UIJYKPanelCtrl();


            UIOperatePanelCtrl operatePanelCtrl = new UIOperatePanelCtrl();

            UIEditorPanelCtrl editorPanelCtrl = new UIEditorPanelCtrl();
            UIBreakThroughPanelCtrl breakThroughPanelCtrl = new UIBreakThroughPanelCtrl();
            UIBattlePanelCtrl battlePanelCtrl = new UIBattlePanelCtrl();
            UIToolTipPanelCtrl toolTipPanelCtrl = new UIToolTipPanelCtrl();
            UILoadingPanelCtrl loadingPanelCtrl = new UILoadingPanelCtrl();
            UILoginPanelCtrl loginPanelCtrl = new UILoginPanelCtrl();
            UIMaskPanelCtrl maskPanelCtrl = new UIMaskPanelCtrl();
            UIConnectPanelCtrl connectPanelCtrl = new UIConnectPanelCtrl();
            UITipPanelCtrl tipPanelCtrl = new UITipPanelCtrl();
            UIMainPanelCtrl mainPanelCtrl = new UIMainPanelCtrl();
            UIMouseEffectPanelCtrl mouseEffectPanelCtrl = new UIMouseEffectPanelCtrl();
            UIGMPanelCtrl gmPanelCtrl = new UIGMPanelCtrl();
            UIDialogPanelCtrl dialogPanelCtrl = new UIDialogPanelCtrl();
            UIOfflineRewardPanelCtrl OfflineRewardPanelCtrl = new UIOfflineRewardPanelCtrl();
            UIContinuousBattlePanelCtrl ContinuousBattlePanelCtrl = new UIContinuousBattlePanelCtrl();
            UIShopBoxPanelCtrl shopBoxPanelCtrl = new UIShopBoxPanelCtrl();
            UIRewardGetPanelCtrl rewardGetPanelCtrl = new UIRewardGetPanelCtrl();
            UISettingPanelCtrl settingPanelCtrl = new UISettingPanelCtrl();
            UIGameSettingObjPanelCtrl UIGameSettingObjPanelCtrl = new UIGameSettingObjPanelCtrl();

            // The order of the Add calls does not matter for lookups. It only sets the order in
            // which the copy loop below hands entries to UIManager.
            dict_ctrl.Add(Enum_ui.UITestPanel, testPanelCtrl);

            dict_ctrl.Add(Enum_ui.UISettingPanel, settingPanelCtrl);

            dict_ctrl.Add(Enum_ui.UIGameSettingObjPanel, UIGameSettingObjPanelCtrl);




            dict_ctrl.Add(Enum_ui.UIDrawingDetailPanel, drawingDetailPanelCtrl);
         
            dict_ctrl.Add(Enum_ui.UIDrawingPanel, drawingPanelCtrl);
            dict_ctrl.Add(Enum_ui.UIKillerInfoPanel, killerInfoPanelCtrl);
            dict_ctrl.Add(Enum_ui.UITuzhiPanel, tuzhiPanelCtrl);
            dict_ctrl.Add(Enum_ui.UIStrongLegendPanel, strongLegendPanelCtrl);
            dict_ctrl.Add(Enum_ui.UIRankPanel, rankPanelCtrl);
            dict_ctrl.Add(Enum_ui.UIBattleEndPanel, battleEndPanelCtrl);
            dict_ctrl.Add(Enum_ui.UIADPanel, adPanelCtrl);
            dict_ctrl.Add(Enum_ui.UIFullScreenMaskPanel, fullScreenMaskPanelCtrl);
            dict_ctrl.Add(Enum_ui.UIGuideStrongholdPanel, guideStrongholdPanelCtrl);
            dict_ctrl.Add(Enum_ui.UIClickUIPanel, clickUIPanelCtrl);
            dict_ctrl.Add(Enum_ui.UIXiaKeEnterPanel, xiaKeEnterPanelCtrl);
            dict_ctrl.Add(Enum_ui.UICommonTipPanel, commonTipPanelCtrl);
            dict_ctrl.Add(Enum_ui.UIKillerListPanel, killerListPanelCtrl);
            dict_ctrl.Add(Enum_ui.UICaseAStar2DPanel, caseAStar2DPanelCtrl);
            dict_ctrl.Add(Enum_ui.UICaseLoopScrollPanel, caseLoopScrollPanelCtrl);
            dict_ctrl.Add(Enum_ui.UIWatchPanel, watchPanelCtrl);
            dict_ctrl.Add(Enum_ui.UITaskPanel, taskPanelCtrl);
            dict_ctrl.Add(Enum_ui.UIOperatePanel, operatePanelCtrl);
            dict_ctrl.Add(Enum_ui.UIEditorPanel, editorPanelCtrl);
            dict_ctrl.Add(Enum_ui.UIBreakThroughPanel, breakThroughPanelCtrl);
            dict_ctrl.Add(Enum_ui.UIBattlePanel, battlePanelCtrl);
            dict_ctrl.Add(Enum_ui.UIToolTipPanel, toolTipPanelCtrl);
            dict_ctrl.Add(Enum_ui.UIJYKPanel, jYKPanelCtrl);
            dict_ctrl.Add(Enum_ui.UILoadingPanel, loadingPanelCtrl);
            dict_ctrl.Add(Enum_ui.UILoginPanel, loginPanelCtrl);
            dict_ctrl.Add(Enum_ui.UIMaskPanel, maskPanelCtrl);
            dict_ctrl.Add(Enum_ui.UIConnectPanel, connectPanelCtrl);
            dict_ctrl.Add(Enum_ui.UITipPanel, tipPanelCtrl);
            dict_ctrl.Add(Enum_ui.UIMainPanel, mainPanelCtrl);
            dict_ctrl.Add(Enum_ui.UIMouseEffectPanel, mouseEffectPanelCtrl);
            dict_ctrl.Add(Enum_ui.UIGMPanel, gmPanelCtrl);
            dict_ctrl.Add(Enum_ui.UIDialogPanel, dialogPanelCtrl);
            dict_ctrl.Add(Enum_ui.UIOfflineRewardPanel, OfflineRewardPanelCtrl);
            dict_ctrl.Add(Enum_ui.UIContinuousBattlePanel, ContinuousBattlePanelCtrl);
            dict_ctrl.Add(Enum_ui.UIShopBoxPanel, shopBoxPanelCtrl);
            dict_ctrl.Add(Enum_ui.UIRewardGetPanel, rewardGetPanelCtrl);


            // Runs after all the Adds, so UIManager receives the complete set. The key is the enum
            // name, so Enum_ui.UIMainPanel becomes "UIMainPanel".
            foreach (var item in dict_ctrl)
            {
                UIManager.instance.allUI.Add(item.Key.ToString(), item.Value);
            }
        }

        /// <summary>
        /// A dictionary lookup by panel id. For an id that was never registered it logs the id and
        /// returns null, so a caller such as DialogManager.ShowDialog passes that null straight on
        /// to UIManager.OpenUI.
        /// </summary>
        public CtrlBase GetCtrl(Enum_ui ui)
        {
            if (dict_ctrl.ContainsKey(ui))
            {
                return dict_ctrl[ui];
            }
            else
            {
                // Logging the enum value prints its name, which tells you which panel is missing
                // from the Add list above.
                Debug.LogError(ui);
                return null;
            }
        }
    }
}
