/*
 * Drives a pooled, Spine-animated escort carriage. Init loads its skeleton data, builds a state
 * machine with idle, born and death car states, and picks a skin and a cargo animation by level.
 * StartTransport sends the carriage toward endPos and stores a callback, which NavDone fires once
 * with navStatus when navigation ends. EndTransport and Refresh run three-second timers that fade
 * the skeleton out and back in, and Refresh reports navStatus 2 to its own callback. Direction
 * changes from the base class swap between "carriage_up_lv" and "carriage_down_lv" skins and keep
 * the stored transparency.
 */
using DG.Tweening;
using UnityEngine;
using System.IO;
using System;
using Spine.Unity;

namespace HotFix_Project
{
    /// <summary>
    /// 镖车
    /// </summary>
    public class CarriageController : GameDynamicPlayer
    {
        /// <summary>
        /// Created in Init; the animation setters and per-frame updates do nothing until it exists.
        /// </summary>
        public FSMSystem m_FSM;
        public int carriageID;
        public Vector3 startPos;
        public Vector3 endPos;
        /// <summary>
        /// Last transparency applied through alpha. It is written back to Skeleton.A after every
        /// skin swap in the direction handlers.
        /// </summary>
        private float _alpha = 1;
        /// <summary>
        /// Value handed to the transport callback: 1 while a StartTransport trip runs, and 2 after
        /// Refresh finishes.
        /// </summary>
        private int navStatus;
        private int _level;
        public float alpha
        {
            // Only records the value when skeletonAnimation exists, so a set before the skeleton
            // is ready leaves _alpha unchanged.
            set
            {
                if (skeletonAnimation != null)
                {
                    _alpha = value;
                    skeletonAnimation.Skeleton.A = _alpha;
                }
            }
        }
        public string anim
        {
            // Passes through to the state machine's default animation name; it is ignored before
            // Init creates m_FSM.
            set
            {
                if (m_FSM != null)
                {
                    m_FSM.defaultAnimStr = value;
                }
            }
        }
        public int level
        {
            // Clamps the stored level to 1..3 for skin and animation names, so 0 reads as 1 and 5
            // reads as 3; the setter stores any value unclamped.
            get
            {
                if (_level <= 1)
                {
                    return 1;
                }
                if (_level >= 3)
                {
                    return 3;
                }
                return _level;
            }
            set
            {
                _level = value;
            }
        }
        public bool isAlphaPrefab;
        private Action<int> CarriageStateDoneEvent;//监听寻路状态事件

        /// <summary>
        /// Cargo count last passed to showCargo.
        /// </summary>
        private int carNum;

        protected override void Init()
        {
            // Loads everything under Spine/<model> and uses the first asset whose name contains
            // "SkeletonData". The loop stops after that asset even when initialisation throws, and
            // the exception is only logged.
            var assets = Resources.LoadAll(Path.Combine("Spine", model));
            for (var i = 0; i < assets.Length; i++)
            {
                if (assets[i].name.Contains("SkeletonData"))
                {
                    try
                    {
                        skeletonAnimation.skeletonDataAsset = assets[i] as SkeletonDataAsset;
                        skeletonAnimation.Initialize(true, false);
                    }
                    catch
                    {
                        Debug.Log(assets[i].name + "异常待查");
                    }
                    break;
                }
            }
            // The controller and its type are wired into the state machine before the states are
            // added, since each state reads them through m_FSM.
            m_FSM = new FSMSystem(gameObject);
            m_FSM.characterController = this;
            m_FSM.m_StateMap = new System.Collections.Generic.Dictionary<Enum_StateID, FSMState>();
            m_FSM.enum_CCType = ccType;

            #region 角色状态
            //站立
            m_FSM.AddState(Enum_StateID.IdleCar, new IdleCarState(m_FSM));
            //出生状态
            m_FSM.AddState(Enum_StateID.BornCar, new BornCarState(m_FSM));
            //死亡状态
            m_FSM.AddState(Enum_StateID.DeathCar, new DeadCarState(m_FSM));
            #endregion

            // Position at spawn, kept as the start point of the route.
            startPos = transform.localPosition;

            skeletonAnimation.disableRenderingOnOverride = false;
            skeletonAnimation.fixDrawOrder = false;
            // Starts on the down-facing skin and the empty-cargo animation for the clamped level;
            // for example, level 2 gives "carriage_down_lv2" and "addbox_lv2_0".
            skeletonAnimation.skeleton.SetSkin(string.Format("carriage_down_lv{0}", level));
            string animName = string.Format("addbox_lv{0}_0", level);
            PlayAnim(animName);
            // Half-transparent prefab variant; Enter repeats this when the object comes back from
            // the pool.
            if (isAlphaPrefab)
            {
                alpha = 0.5f;
            }
        }

        /// <summary>
        /// 开始运送物品
        /// </summary>
        public void StartTransport(Action<int> CallBack)
        {
            // Speed and status are set before navigation starts. The callback is stored after
            // PlayerNavigate and is cleared in NavDone after its first call.
            speed = 1;
            navStatus = 1;
            PlayerNavigate(endPos);

            CarriageStateDoneEvent = CallBack;//监听动作完成事件
        }

        public void PlayAnim(Enum_anim _anim)
        {
            if (m_FSM != null)
            {
                m_FSM.PlayAnim(_anim, true);
            }
        }

        public void PlayAnim(string _anim)
        {
            if (m_FSM != null)
            {
                m_FSM.PlayAnim(_anim, true);
            }
        }

        /// <summary>
        /// 停止运送物品
        /// </summary>
        public void EndTransport(int num)
        {
            Debuger.Log(this, Color.cyan, transform.position);
            // Shows "+num" 2.5 units above the carriage. Over the next three seconds alpha follows
            // 1 minus the timer progress, and at the end the cargo animation resets to
            // "addbox_lv{level}_0".
            ManagerBase<UIManager>.instance.Show3DTip(string.Format("+{0}", num), new Vector2(transform.position.x, transform.position.y + 2.5f));
            ManagerBase<TimerManager>.instance.AddTimer(3, () =>
            {
                string animName = string.Format("addbox_lv{0}_{1}", level, 0);
                PlayAnim(animName);
            }).OnProgress = (f) =>
            {
                alpha = 1 - f;
            };
        }

        //刷新货物
        public void Refresh(Action<int> callBack)
        {
            // Over three seconds alpha follows the timer progress. When the timer ends, the
            // skeleton is set fully opaque directly, status becomes 2 and callBack receives it;
            // _alpha keeps the last value set by the progress callback.
            ManagerBase<TimerManager>.instance.AddTimer(3, () =>
            {
                navStatus = 2;
                skeletonAnimation.Skeleton.A = 1;
                callBack(navStatus);

            }).OnProgress = (f) =>
            {
                alpha = f;
            };
        }

        /// <summary>
        /// Enter
        /// </summary>
        protected override void Enter()
        {
            // Pool reuse path: restores the half transparency before reactivating.
            if (isAlphaPrefab)
            {
                alpha = 0.5f;
            }
            gameObject.SetActive(true);
        }

        /// <summary>
        /// EnterFrame
        /// </summary>
        protected override void EnterFrame()
        {
            if (m_FSM != null)
            {
                m_FSM.Update();
            }
        }

        protected override void NavDone()
        {
            base.NavDone();
            // Called once per transport with the current navStatus and then cleared, so a later
            // NavDone without a new StartTransport calls nothing.
            if (CarriageStateDoneEvent != null)
            {
                CarriageStateDoneEvent(navStatus);
                //清空事件监听
                CarriageStateDoneEvent = null;
            }
        }
        /// <summary>
        /// 展示镖车装饰效果
        /// </summary>
        public void showCargo(int num, int lv)
        {
            carNum = num;
            // Only the upper bound is clamped here; for example, num 4 with lv 5 plays
            // "addbox_lv3_4".
            if(lv > 3)
            {
                lv = 3;
            }
            string animName = string.Format("addbox_lv{0}_{1}", lv, carNum);
            PlayAnim(animName);
        }

        protected override void OnLeftAndRight(int obj)
        {
            base.OnLeftAndRight(obj);
            // obj 1 shows the down skin and any other value the up skin. Both paths turn the
            // carriage to a local Y rotation of 180 with a zero-length tween.
            if (obj == 1)
            {
                if (transform.rotation.y != 180)
                {
                    transform.DOLocalRotate(new Vector3(0, 180), 0);
                }

                var skinName = string.Format("carriage_down_lv{0}", level);
                // Compares against initialSkinName, not the current skin. After SetSkin, the
                // stored _alpha is written back to the skeleton.
                if (skeletonAnimation != null && skeletonAnimation.initialSkinName != skinName)
                {
                    skeletonAnimation.skeleton.SetSkin(skinName);
                    skeletonAnimation.Skeleton.A = _alpha;
                }
            }
            else
            {
                if (transform.rotation.y != 180)
                {
                    transform.DOLocalRotate(new Vector3(0, 180), 0);

                }
                var skinName = string.Format("carriage_up_lv{0}", level);
                if (skeletonAnimation != null && skeletonAnimation.initialSkinName != skinName)
                {
                    skeletonAnimation.skeleton.SetSkin(skinName);
                    skeletonAnimation.Skeleton.A = _alpha;
                }
            }
        }

        protected override void OnUpAndDown(int obj)
        {
            base.OnUpAndDown(obj);
            // Vertical turns only change the carriage while it is in IdleCar. obj 1 gives the up
            // skin and other values the down skin, both with a Y rotation of 0.
            if (m_FSM != null && m_FSM.CurrentStateID == Enum_StateID.IdleCar)
            {
                if (obj == 1)
                {
                    if (transform.rotation.y != 0)
                    {
                        transform.DOLocalRotate(new Vector3(0, 0), 0);
                    }

                    string skinName = string.Format("carriage_up_lv{0}", level);
                    if (skeletonAnimation != null && skeletonAnimation.initialSkinName != skinName)
                    {
                        skeletonAnimation.skeleton.SetSkin(skinName);
                        skeletonAnimation.Skeleton.A = _alpha;
                    }
                }
                else
                {
                    if (transform.rotation.y != 0)
                    {
                        transform.DOLocalRotate(new Vector3(0, 0), 0);
                    }
                    var skinName = string.Format("carriage_down_lv{0}", level);
                    if (skeletonAnimation != null && skeletonAnimation.initialSkinName != skinName)
                    {
                        skeletonAnimation.skeleton.SetSkin(skinName);
                        skeletonAnimation.Skeleton.A = _alpha;
                    }
                }
            }
        }
        public void ChangeModel()
        {
            string skinName;
            string initialSkinName = skeletonAnimation.initialSkinName;
            // Drops the last character of the initial skin name and appends the clamped level, so
            // "carriage_up_lv1" at level 3 becomes "carriage_up_lv3". Without an initial skin, the
            // up skin is used; a level-up effect plays at the carriage position.
            if (!string.IsNullOrEmpty(initialSkinName))
            {
                initialSkinName = initialSkinName.Substring(0, initialSkinName.Length - 1);
                skinName = string.Format("{0}{1}", initialSkinName, level);
            }
            else
            {
                skinName = string.Format("carriage_up_lv{0}", level);
            }
            ManagerBase<EffectManager>.instance.PlayEffect("effect_lvUp", transform.position);
            skeletonAnimation.skeleton.SetSkin(skinName);
        }
        /// <summary>
        /// Public wrappers let other code trigger the protected direction handlers.
        /// </summary>
        public void OnLeftAndRightAction(int obj) => OnLeftAndRight(obj);

        public void OnUpAndDownAction(int obj) => OnUpAndDown(obj);

        #region 对象池
        /// <summary>
        /// 释放
        /// </summary>
        protected override void Release()
        {
            // Returning to the pool only deactivates the object; Dispose destroys it.
            gameObject.SetActive(false);
        }
        /// <summary>
        /// Dispose
        /// </summary>
        public override void Dispose()
        {
            UnityEngine.Object.Destroy(gameObject);//回收的时候，如果不删除物体就避免一次性读了大量图集
        }
        #endregion
    }
}
