/*
 * Runs a step-by-step guide flow that only works when the UI root's guide flag is set. Init
 * creates empty tables. The first Enter fills them from the guide and guide-show configs, then
 * each Enter starts one ready guide. Configs linked through their Stage value form chains, so only
 * the head of a chain sits in the pending list. GuideDone marks the current guide finished,
 * returns its action to the factory and starts the next guide in the chain. Init must run before
 * Enter, because Enter uses the collections that Init creates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ILRuntimeDemo;
using ILRuntimeDemo.Hotfix.Factory;
using ILRuntimeDemo.Action;
namespace HotFix_Project
{
    public class GuideManager : ManagerBase<GuideManager>
    {
        /// <summary>
        /// Pending head guides in config order. Guides reached through another config's Stage are
        /// held only as some guide's nextGuide.
        /// </summary>
        private List<ILRuntimeDemo.Guide> _guides;
        /// <summary>
        /// Actions keyed by guide-show config ID. A value is null when that config's type had no
        /// matching action class.
        /// </summary>
        private Dictionary<int, GuideAction> _guideActions;

        /// <summary>
        /// The guide and action now running. GuideDone relies on presentGuide having been set by
        /// ExecuteAction or ExecuteNextAction.
        /// </summary>
        private Guide presentGuide;
        private GuideAction presentGuideAction;


        /// <summary>
        /// Set after the first build so that later Enter calls skip reading the configs again.
        /// </summary>
        public bool IsInitialized;

        public override void Init()
        {
            base.Init();
            // With guides disabled the collections stay null. Enter and the build check the same
            // flag before they touch them.
            if (!GameRoot.uiroot.isExecuteGuide)
                return;

            _guides = new List<Guide>();
            _guideActions = new Dictionary<int, GuideAction>();

        }

        private void Initialized()
        {
           
            InitGuide();
            InitGuideAction();
        }
        public void Enter()
        {
            if (!GameRoot.uiroot.isExecuteGuide)
                return;

            if (!IsInitialized)
            {
                // Builds the guide list and the action table once. Actions are looked up by ID
                // only when a guide runs.
                Initialized();
                IsInitialized = true;
            }

            ExecuteAction();
        }

        /// <summary>
        /// 执行一个GuideAction。遍历所有引导，找到第一个满足条件的引导并执行其对应的动作，
        /// 执行后将该引导从待执行列表中移除。
        /// </summary>
        public void ExecuteAction()
        {
            // At most one guide starts per call: the first in list order whose own check passes.
            for (int i = 0; i < _guides.Count; i++)
            {
                int actionID;
                Guide entity = _guides[i];
                Debuger.Log(this, Color.red, "引导：新手引导判断条件执行动作{0}",entity.guideID);
                // Guide.Enter decides readiness and reports, through actionID, which guide-show
                // config to run.
                if (entity.Enter(out actionID))
                {
                    // The indexer throws when actionID was never registered. A registered null
                    // means the show type was unmapped, and the scan moves on to the next guide.
                    GuideAction action = _guideActions[actionID];
                    if (action != null)
                    {
                        // The previous action goes back to the factory before the new one becomes
                        // current.
                        if (presentGuideAction != null)
                        {
                            presentGuideAction.ReleaseInFactory();
                        }
                        presentGuide = entity;
                        presentGuideAction = action;
                        action.Enter();

                        // The method returns right after RemoveAt, so the loop index is never used
                        // after the list shifts. A started guide is never checked again.
                        _guides.RemoveAt(i);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Starts the chained follower without calling its Enter check. Its action is looked up by
        /// its own config's showId, and this method does not release the previous action itself.
        /// </summary>
        public void ExecuteNextAction(Guide guide)
        {
            if (guide == null||guide.nextGuide==null)
                return;

            GuideAction action = _guideActions[guide.nextGuide.cfg.showId];
            if (action == null)
            {
                return;
            }
           
            presentGuide = guide.nextGuide;
            presentGuideAction = action;
            action.Enter();
        }

        /// <summary>
        /// IDs of configs that are another config's Stage. InitGuide skips these so a chained guide
        /// is not also made a head. For example, with config 1 (Stage 2) followed by config 2
        /// (Stage 0), handling 1 records 2, so 2 is skipped.
        /// </summary>
        List<int> nextGuideIDs = new List<int>();
        private void InitGuide()
        {
            List<IConfig> datas = XmlManager.instance.GetConfigList<Guide_Config>();
            for (int i = 0; i < datas.Count; i++)
            {
                Guide_Config cfg = datas[i] as Guide_Config;
                // Guides whose IDs are in the role's completed list are also left out, so finished
                // guides never come back.
                if (!nextGuideIDs.Contains(cfg.ID) && !RoleManager.instance.role.guideData.DoneGuideID.Contains(cfg.ID))
                {
                    Guide guide = EntityFactory.InstanceEntity<Guide>(Enum_Entity.Guide.ToString());
                    
                    guide.guideID = cfg.ID;
                    guide.cfg = cfg;
                    guide.nextGuide = GetNextGuide(cfg);
                    guide.Init();
                    _guides.Add(guide);

                }

            }
        }

        /// <summary>
        /// Builds the chain recursively. Stage is the next config's ID and 0 ends the chain. Config
        /// 1 with Stage 2, whose Stage is 0, gives a guide for 2 with nextGuide null, and 2 is
        /// recorded in nextGuideIDs.
        /// </summary>
        private Guide GetNextGuide(Guide_Config item)
        {
            if (item.Stage != 0)
            {
                nextGuideIDs.Add(item.Stage);
                Guide_Config data = XmlManager.instance.GetConfigData<Guide_Config>(item.Stage);
                Guide guide = EntityFactory.InstanceEntity<Guide>(Enum_Entity.Guide.ToString());
                guide.cfg = data;
                guide.guideID = data.ID;
                guide.nextGuide = GetNextGuide(data);
                guide.Init();
                return guide;
            }
            else
            {
                return null;
            }
        }

        private void InitGuideAction()
        {

            List<IConfig> datas = XmlManager.instance.GetConfigList<GuideShow_Config>();
            for (int i = 0; i < datas.Count; i++)
            {
                GuideShow_Config cfg = datas[i] as GuideShow_Config;
                GuideAction guideAction = null;
                // Types 1 to 9 each pick one action class. Any other type leaves guideAction null,
                // and that null is still stored under the config ID.
                switch (cfg.type)
                {
                    case 1:
                        guideAction = EntityFactory.InstanceEntity<ILRuntimeDemo.Action.GuideDialogAction>(Enum_Entity.GuideAction.ToString()); break;
                    case 2:
                        guideAction = EntityFactory.InstanceEntity<ILRuntimeDemo.Action.GuideClickUIAction>(Enum_Entity.GuideAction.ToString()); break;
                    case 3:
                        guideAction = EntityFactory.InstanceEntity<ILRuntimeDemo.Action.GuideStrongholdAction>(Enum_Entity.GuideAction.ToString()); break;
                    case 4:
                        guideAction = EntityFactory.InstanceEntity<ILRuntimeDemo.Action.GuideClickFullScreenUIAction>(Enum_Entity.GuideAction.ToString()); break;
                    case 5:
                        guideAction = EntityFactory.InstanceEntity<ILRuntimeDemo.Action.GuideFullScreenMaskAction>(Enum_Entity.GuideAction.ToString()); break;
                    case 6:
                        guideAction = EntityFactory.InstanceEntity<ILRuntimeDemo.Action.GuideCameraMoveAction>(Enum_Entity.GuideAction.ToString()); break;
                    case 7:
                        guideAction = EntityFactory.InstanceEntity<ILRuntimeDemo.Action.GuideEnemyMaskExpandAction>(Enum_Entity.GuideAction.ToString()); break;
                    case 8:
                        guideAction = EntityFactory.InstanceEntity<ILRuntimeDemo.Action.GuideCloseUIDialogAction>(Enum_Entity.GuideAction.ToString()); break;
                    case 9:
                        guideAction = EntityFactory.InstanceEntity<GuideShowUIAction>(Enum_Entity.GuideAction.ToString()); break;
                    default:
                        break;
                }
                if (guideAction != null)
                {
                    guideAction.cfg = cfg;
                    guideAction.Init();
                }
                // Dictionary.Add throws if two guide-show configs share an ID.
                _guideActions.Add(cfg.ID, guideAction);
            }

        }

        public void GuideDone()
        {
            if (presentGuideAction != null)
            {
                presentGuideAction.ReleaseInFactory();
            }
            // Marks the guide done before moving on. InitGuide filters on this same list.
            RoleManager.instance.role.guideData.DoneGuideID.Add(presentGuide.guideID);
            ExecuteNextAction(presentGuide);
        }
    }
}
