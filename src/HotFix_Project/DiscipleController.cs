/*
 * Drives one disciple character: it loads its Spine skeleton and shadow, builds a finite-state
 * machine with ten states from configuration, and runs that machine each frame. Movement orders
 * set speed, animation, a numeric navStatus and a target, then call PlayerNavigate. On arrival,
 * NavDone reads navStatus to fire the stored callback once, start patrolling, or step the carry
 * loop. The carry loop goes to startPos, hides for carryTimer seconds, carries to endPos, reports
 * the elapsed time and returns to startPos. Stop sets isStop so arrivals are ignored until a
 * Continue overload clears it.
 */
using DG.Tweening;
using ILRuntimeDemo.Hotfix.Factory;
using Spine.Unity;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace HotFix_Project
{
    public class DiscipleController : GameDynamicPlayer
    {
        private Enum_DiscipleState _state = Enum_DiscipleState.Idle;
        public Enum_DiscipleState State
        {
            get { return _state; }
            set { _state = value;            
            }
        }

        /// <summary>
        /// Fades the character by setting the skeleton's alpha and tinting the shadow white with
        /// the same alpha; each part is skipped when it is missing.
        /// </summary>
        public float alpha
        {
            set
            {
                if (skeletonAnimation != null)
                {
                    skeletonAnimation.Skeleton.A = value;
                }
                if (sr_shadow != null)
                {
                    sr_shadow.color = new Color(1, 1, 1, value);
                }
            }
        }

        public FSMSystem m_FSM;
        private string defAnim;

        /// <summary>
        /// Ignored while m_FSM is null, which Init leaves so for alpha prefabs; otherwise it also
        /// becomes the FSM's default animation string.
        /// </summary>
        public string anim
        {
            set
            {
                if (m_FSM != null)
                {
                    defAnim = value;
                    m_FSM.defaultAnimStr = value;
                }
            }
        }
        public Vector3 startPos;
        public Vector3 endPos;
        public Vector3 birthPoint;
        Action<int, int, DiscipleController> DiscipleStateDoneEvent;
        Action<int, int, Vector2, float> CarryDoneEvent;
        Action<int> IdleDoneEvent;
        public float direction;
        /// <summary>
        /// Tells NavDone what the finished trip was: 1 to startPos or a resumed target, 2 carrying
        /// to endPos, 3 back to birthPoint after transport, 4 home then patrol, 5 to the
        /// celebration point.
        /// </summary>
        int navStatus;
        public int discipleID;
        public int strongID;
        public int attID;
        public bool isAlphaPrefab = false;
        public bool isEnemy = false;

        /// <summary>
        /// Seconds the disciple stays hidden at startPos before HideCarryDisciple sends it on to
        /// endPos.
        /// </summary>
        public float carryTimer;
        /// <summary>
        /// Elapsed carry time is reported at endPos only while this is zero or below.
        /// </summary>
        public int jgNum;
        /// <summary>
        /// 采集物类的型号搬运记录
        /// </summary>
        public int jgCount;

        public float bhSpeed;
        public float unSpeed;
        public float runSpeed;
        public float walkSpeed;

        private Timewait _timewait;
        /// <summary>
        /// Created from TimerManager on first use and reused afterwards; Start marks the beginning
        /// of a carry leg and End in NavDone returns its elapsed time.
        /// </summary>
        private Timewait Timewait
        {
            get
            {
                if (_timewait == null)
                {
                    _timewait = ManagerBase<TimerManager>.instance.AddTimewait();
                }
                return _timewait;
            }
        }

        public bool isStop = false;

        private TalkBubble bubble;

        protected override void Init()
        {
            // Takes the first asset under Spine/model whose name contains SkeletonData; if none
            // matches, the skeleton keeps whatever data it already had.
            var assets = (Resources.LoadAll(Path.Combine("Spine", model)));
            for (int i = 0; i < assets.Length; i++)
            {
                if (assets[i].name.Contains("SkeletonData"))
                {
                    skeletonAnimation.skeletonDataAsset = assets[i] as SkeletonDataAsset;
                    skeletonAnimation.Initialize(true, false);
                    break;
                }
            }

            Transform shadow = gameObject.transform.Find("Main_img_shadow");
            if (shadow != null)
            {
                sr_shadow = shadow.GetComponent<SpriteRenderer>();
            }

            // Alpha prefabs get no FSM, so PlayAnim, EnterFrame and the skin reset in BackIdle do
            // nothing for them.
            if (!isAlphaPrefab)
            {
                m_FSM = new FSMSystem(gameObject);
                m_FSM.characterController = this;
                m_FSM.m_StateMap = new Dictionary<Enum_StateID, FSMState>();

                // Non-heroes read attributes from attID when it is non-zero, else through the
                // Post_Config row for discipleID; heroes go through their RankList_Config row
                // instead.
                if (ccType != Enum_CCType.hero)
                {
                    if (attID != 0)
                    {
                        m_FSM.InitConfig(ManagerBase<XmlManager>.instance.GetConfigData<Attribute_Config>(attID));
                    }
                    else
                    {
                        m_FSM.InitConfig(ManagerBase<XmlManager>.instance.GetConfigData<Attribute_Config>(ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(this.discipleID).attrId));
                    }
                }
                /// 英雄 特殊加载
                if (ccType == Enum_CCType.hero)
                {
                    m_FSM.InitConfig(ManagerBase<XmlManager>.instance.GetConfigData<Attribute_Config>(ManagerBase<XmlManager>.instance.GetConfigData<RankList_Config>(discipleID).attrId));
                }


                m_FSM.enum_CCType = ccType;
                m_FSM.AddState(Enum_StateID.Idle, new IdleState(m_FSM));
                m_FSM.AddState(Enum_StateID.Patrol, new PatrolState(m_FSM));
                m_FSM.AddState(Enum_StateID.ChangeFight, new ChangeFightState(m_FSM));
                m_FSM.AddState(Enum_StateID.Move, new MoveState(m_FSM));
                m_FSM.AddState(Enum_StateID.Attack, new AttackState(m_FSM));
                m_FSM.AddState(Enum_StateID.Victory, new VictoryState(m_FSM));
                m_FSM.AddState(Enum_StateID.Death, new DeathState(m_FSM));
                m_FSM.AddState(Enum_StateID.FixPos, new FixPosState(m_FSM));
                m_FSM.AddState(Enum_StateID.Together, new TogetherState(m_FSM));
                m_FSM.AddState(Enum_StateID.Cheer, new CheerState(m_FSM));
            }

            // A matching Post_Config row overrides the skin, re-initialises the skeleton, loops
            // its action and appends the skin name to the object name.
            Post_Config postCfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(discipleID);

            if(postCfg !=null)
            {
                Debug.Log("cfg.skin" + postCfg.skin);
                skeletonAnimation.initialSkinName = postCfg.skin;
                skeletonAnimation.Initialize(true, false);
                skeletonAnimation.state.SetAnimation(0, postCfg.action, true);
                this.gameObject.name = string.Format("{0}{1}", this.gameObject.name, skeletonAnimation.initialSkinName);
            }

            // Captured after setup so EndTransport, GotoStartPoint and BackIdle can return to this
            // spot and this facing.
            birthPoint = this.transform.position;
            direction = this.transform.eulerAngles.y;

            if (!isAlphaPrefab)
                PlayBubble();
        }

        /// <summary>
        /// 开始接送队伍时
        /// </summary>
        /// <param name="CallBack"></param>
        public void StartTransport(Action<int, int, DiscipleController> CallBack)
        {
            PlayAnim(Enum_anim.Walk);
            StopNavigate();
        }
        /// <summary>
        /// 结束接送队伍时
        /// </summary>
        /// <param name="CallBack"></param>
        public void EndTransport(Action<int, int, DiscipleController> CallBack)
        {
            // Returns to birthPoint at a fixed speed of 3; status 3 means NavDone only fires and
            // clears the callback on arrival.
            PlayAnim(Enum_anim.Run);
            navStatus = 3;
            speed = 3;
            PlayerNavigate(birthPoint);
            DiscipleStateDoneEvent = CallBack;
        }

        /// <summary>
        /// 搬运前往搬运地点
        /// </summary>
        /// <param name="CallBack"></param>
        public void GoCarriage(Action<int, int, DiscipleController> CallBack)
        {
            // Runs to startPos; the callback fires once on arrival, and in Carry state that
            // arrival also hides the disciple and starts the wait.
            speed = runSpeed;
            PlayAnim(Enum_anim.Run);
            PlayerNavigate(startPos);
            navStatus = 1;
            DiscipleStateDoneEvent = CallBack;
        }
        /// <summary>
        /// 搬运物件
        /// </summary>
        /// <param name="carryDone"></param>
        public void GoCarry(Action<int, int, Vector2, float> carryDone)
        {
            // Walks to startPos at unSpeed with the carry callback stored and the timer started;
            // arrival in Carry state begins the loop handled in NavDone.
            speed = unSpeed;
            PlayAnim(Enum_anim.Walk);
            PlayerNavigate(startPos);
            navStatus = 1;

            CarryDoneEvent = carryDone;

            Timewait.Start();
        }

        public void ClearCarryState()
        {
            jgCount = 0;
        }
        /// <summary>
        /// 回到idle
        /// </summary>
        public void BackIdle()
        {
            // Restores the base skin and default animation only when an FSM exists, but always
            // restores the yaw captured in Init.
            if (m_FSM != null)
            {
                skeletonAnimation.initialSkinName = this.skin;
                skeletonAnimation.Initialize(true, false);
                PlayAnim(m_FSM.defaultAnim);
            }

            this.transform.rotation = Quaternion.Euler(new Vector3(0, direction, 0));
        }
        /// <summary>
        /// 小弟播放帅气语句
        /// </summary>
        /// <param name="str"></param>
        public void PlayBubble(string str = "")
        {
            // With text, reuses the existing bubble or creates one to show it. Without text,
            // creates a bubble parented to this transform, with an interval of 2.5 for heroes and
            // 2 otherwise.
            if (!string.IsNullOrEmpty(str))
            {
                if (bubble != null)
                {
                    bubble.Play(str);
                }
                else
                {
                    bubble = EntityFactory.InstanceEntity<TalkBubble>(Enum_Entity.Bubble.ToString());
                    bubble.Play(str);
                }
            }
            else
            {
                bubble = EntityFactory.InstanceEntity<TalkBubble>(Enum_Entity.Bubble.ToString());
                if (ccType == Enum_CCType.hero)
                {
                    bubble.interval = 2.5f;
                }
                else
                {
                    bubble.interval = 2f;
                }
                bubble.parentTf = this.transform;
                bubble.Create("bubble");
            }
        }

        /// <summary>
        ///  回收泡泡
        /// </summary>
        public void DisposeBubble()
        {
            if (bubble != null)
            {
                bubble.ReleaseInFactory();
            }
        }

        /// <summary>
        /// Counterpart of Release: renames the object from the current skin and shows it again
        /// after Release hid it.
        /// </summary>
        protected override void Enter()
        {
            this.gameObject.name = string.Format("alphaDizi_{0}", skeletonAnimation.initialSkinName);
            this.gameObject.SetActive(true);
        }

        protected override void EnterFrame()
        {
            // Advances the state machine once per frame; alpha prefabs have none.
            if (m_FSM != null)
            {
                m_FSM.Update();
            }
        }
        #region 寻路相交
        protected override void NavDone()
        {
            base.NavDone();
            // After Stop, arrivals run only the base handling: no callback fires and no carry step
            // runs until Continue clears isStop.
            if (isStop) return;
            // Status 5 fires and clears the callback here, so the general callback check below
            // finds it null; Carry or Idle handling still follows.
            if (navStatus == 5)
            {
                if (DiscipleStateDoneEvent != null)
                {
                    DiscipleStateDoneEvent(discipleID, navStatus, this);
                    DiscipleStateDoneEvent = null;
                }
            }
            // Status 4 ends in patrol at speed 1 and skips the callback and all state handling.
            if (navStatus == 4)
            {
                speed = 1;
                Patrol();
                return;
            }

            if (DiscipleStateDoneEvent != null)
            {
                DiscipleStateDoneEvent(discipleID, navStatus, this);
                DiscipleStateDoneEvent = null;
            }

            // In Carry state, reaching startPos (1) hides the disciple and schedules
            // HideCarryDisciple after carryTimer seconds; reaching endPos (2) sends it back toward
            // startPos.
            if (_state == Enum_DiscipleState.Carry)
            {
                switch (navStatus)
                {
                    case 3:
                        break;
                    case 1:
                        this.gameObject.SetActive(false);
                        ManagerBase<TimerManager>.instance.AddTimer(carryTimer, HideCarryDisciple);
                        break;
                    case 2:
                        // The leg time is reported only when jgNum is zero or less, using jgCount
                        // before the increment. The first delivery reports 0, after which jgCount
                        // becomes 1.
                        if (jgNum <= 0)
                            if (CarryDoneEvent != null)
                            {
                                float time = Timewait.End();
                                CarryDoneEvent(discipleID, jgCount, endPos, time);
                            }   
                        PlayAnim(Enum_anim.Walk);
                        jgCount++;
                        speed = unSpeed;
                        navStatus = 1;
                        PlayerNavigate(startPos);
                        break;
                }
            }
            // Idle arrivals reset skin, animation and facing through BackIdle.
            if (_state == Enum_DiscipleState.Idle)
            {
                BackIdle();
            }
        }

        public void PlayAnim(Enum_anim _anim)
        {
            if (m_FSM != null)
            {
                m_FSM.PlayAnim(_anim, true);
            }
        }

        /// <summary>
        /// Second half of the carry loop: the disciple reappears with the carrying animation at
        /// bhSpeed and heads to endPos as status 2. It restarts the timer that NavDone reads there.
        /// </summary>
        void HideCarryDisciple()
        {
            speed = bhSpeed;
            navStatus = 2;
            PlayAnim(Enum_anim.banhuo);
            this.gameObject.SetActive(true);
            PlayerNavigate(endPos);

            Timewait.Start();
        }
        #endregion

        /// <summary>
        /// 停止寻路
        /// </summary>
        public void Stop()
        {
            // isStop makes NavDone ignore later arrivals until a Continue overload resets it.
            isNav = false;
            isStop = true;
            StopNavigate();
        }
        /// <summary>
        /// 继续寻路
        /// </summary>
        public void Continue(Vector2 pos, Action<int, int, DiscipleController> callback)
        {
            _continue(pos, callback);
        }
        public void Continue(Action<int, int, DiscipleController> callback)
        {
            // Resumes toward the zero vector, since a new Vector2 is (0, 0).
            _continue(new Vector2(), callback);
        }

        /// <summary>
        /// Shared resume path: clears isStop, runs at runSpeed and stores a callback that fires on
        /// the next arrival, with status 1.
        /// </summary>
        void _continue(Vector2 pos, Action<int, int, DiscipleController> callback)
        {
            Debuger.Log(this, Color.white, "继续寻路:{0}:{1}:{2}", pos, discipleID, _state);
            isStop = false;
            PlayAnim(Enum_anim.Run);
            speed = runSpeed;
            PlayerNavigate(pos);
            navStatus = 1;
            DiscipleStateDoneEvent = callback;
        }

        /// <summary>
        /// Resumes a carry run by heading to startPos, with pos used only in the log, and replaces
        /// the stored carry callback.
        /// </summary>
        public void Continue(Vector2 pos, Action<int, int, Vector2, float> carryDone)
        {
            Debuger.Log(this, Color.white, "继续寻路:{0}:{1}:{2}", pos, discipleID, _state);
            isStop = false;
            PlayAnim(Enum_anim.Run);
            speed = runSpeed;
            PlayerNavigate(startPos);
            navStatus = 1;

            CarryDoneEvent = carryDone;
        }
        /// <summary>
        /// Resumes toward pos without replacing either stored callback.
        /// </summary>
        public void Continue(Vector2 pos)
        {
            Debuger.Log(this, Color.white, "回家:{0}:{1}:{2}", pos, discipleID, _state);
            isStop = false;
            PlayAnim(Enum_anim.Run);
            speed = runSpeed;
            PlayerNavigate(pos);
            navStatus = 1;
        }

        public void Patrol()
        {
            // Before loading finishes, the state change is queued on loadDoneEvent and runs when
            // that event fires.
            if (!isLoadDone)
            {
                loadDoneEvent += () =>
                {
                    m_FSM.ChangeState(Enum_StateID.Patrol);
                };
            }
            else
            {
                m_FSM.ChangeState(Enum_StateID.Patrol);
            }
        }

        /// <summary>
        /// 结算弟子到中心点
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="callback"></param>
        public void ToCelebrate(Vector3 pos, Action<int, int, DiscipleController> callback)
        {
            // Status 5 makes NavDone fire this callback once on arrival at pos.
            navStatus = 5;
            speed = 3;
            PlayAnim(Enum_anim.Run);
            PlayerNavigate(pos);
            DiscipleStateDoneEvent = callback;
        }
        /// <summary>
        /// 回到自己的大本营
        /// </summary>
        public void GotoStronghold(int id)
        {
            // The entrance comes as a string in the Stronghold_Config row and is parsed to a
            // position; status 4 switches to patrol on arrival.
            Stronghold_Config stronghold = ManagerBase<XmlManager>.instance.GetConfigData<Stronghold_Config>(id);
            Vector2 Entrance = StringUtils.ParsePos(stronghold.entrancePos);
            navStatus = 4;
            PlayerNavigate(Entrance);
        }

        /// <summary>
        /// 回到出生点
        /// </summary>
        public void GotoStartPoint(int id)
        {
            navStatus = 4;
            PlayerNavigate(birthPoint);
        }

        protected override void OnLeftAndRight(int obj)
        {
            base.OnLeftAndRight(obj);

            // A value of 1 turns the yaw to 180 and anything else turns it to 0; the zero-duration
            // tween applies the turn at once.
            if (obj == 1)
            {
                if (this.transform.localEulerAngles.y != 180)
                    this.transform.DOLocalRotate(new Vector3(0, 180), 0);
            }
            else
            {
                if (this.transform.rotation.y != 0)
                    this.transform.DOLocalRotate(new Vector3(0, 0), 0);
            }
        }
        protected override void OnUpAndDown(int obj)
        {
            base.OnUpAndDown(obj);
            // Vertical moves use the same facing rule as horizontal ones.
            if (obj == 1)
            {
                if (this.transform.localEulerAngles.y != 180)
                    this.transform.DOLocalRotate(new Vector3(0, 180), 0);
            }
            else
            {
                if (this.transform.rotation.y != 0)
                    this.transform.DOLocalRotate(new Vector3(0, 0), 0);
            }
        }
        /// <summary>
        /// Hides rather than destroys, so Enter can show the object again; Dispose destroys it
        /// instead.
        /// </summary>
        protected override void Release()
        {
            DisposeBubble();
            if (gameObject != null)
            {
                this.gameObject.SetActive(false);
            }
        }

        public override void Dispose()
        {
            DisposeBubble();
            GameObject.Destroy(this.gameObject);
        }
    }
}
