/*
 * Base for moving Spine-animated characters that walk by A* pathfinding. Create either reuses an
 * object already built for the same model and calls Enter, or queues a Spine download. Its
 * callback DownSpineBack builds the object, adds a Seeker and an AILerp, runs Init on the download
 * path, sets isLoadDone and raises loadDoneEvent. Update hangs on GameCtrl.OnFixedUpdate, ends a
 * walk started by PlayerNavigate with NavDone on arrival, and calls EnterFrame every tick.
 */
using System;
using Pathfinding;
using Spine.Unity;
using UnityEngine;

namespace HotFix_Project
{
    /// <summary>
    /// 游戏动态对象父类
    /// </summary>
    public abstract class GameDynamicPlayer : ILRuntimeDemo.Hotfix.Factory.EntityObject, IGamePlayer
    {
        //寻路组件
        public AILerp aiLerp;
        public Enum_CCType ccType;
        public bool isNav;
        public float playerSpeed;
        public Vector2 pos;
        public Seeker seeker;
        private SkeletonAnimation _skeletonAnimation;
        public SpriteRenderer sr_shadow;

        /// <summary>
        /// 资源名称
        /// </summary>
        protected string model;

        /// <summary>
        /// 皮肤名称
        /// </summary>
        protected string skin;

        /// <summary>
        /// 保存上次寻址的路径
        /// </summary>
        public Path lastpath;

        /// <summary>
        /// A*搜索到路的节点索引，从0开始
        /// </summary>
        private int currentWaypoint;

        /// <summary>
        /// 排名列表配置
        /// </summary>
        protected RankList_Config rankList_Config;

        /// <summary>
        /// 是否加载资源成功
        /// </summary>
        public bool isLoadDone;

        /// <summary>
        /// Raised at the end of DownSpineBack, after Init, so listeners see a fully built object.
        /// </summary>
        public Action loadDoneEvent;
        protected string path;

        /// <summary>
        /// 0 通过无参Create创建，已直接初始化
        /// 1 需要下载预制体资源，在下载完成后初始化资源
        /// </summary>
        private int CreateState;

        /// <summary>
        /// Target of the current walk, set by Nav and compared against the transform's position in
        /// Update; its z is 0 because it comes from a Vector2.
        /// </summary>
        private Vector3 endPos;

        protected abstract void Init();

        protected abstract void Enter();

        protected abstract void EnterFrame();

        public SkeletonAnimation skeletonAnimation
        {
            get
            {
                // Found lazily on the first child of transform and cached once found; transform
                // must already be set, which DownSpineBack does.
                if (_skeletonAnimation == null) _skeletonAnimation = transform.GetChild(0).GetComponent<SkeletonAnimation>();
                return _skeletonAnimation;
            }
        }

        public GameObject gameObject { get; set; }
        public Transform transform { get; set; }

        public virtual void Create(Enum_CCType type, Vector2 pos, Attribute_Config _attribute_Config = null, Post_Config _post_Config = null,RankList_Config rankList_Config = null)
        {
            this.pos = pos;
            this.ccType = type;
            //更换场景小人快速出现 1 为人物 2 为镖车;
            if (type == Enum_CCType.man && model != null)
            {
                // Fast path: a man whose post config names the model already loaded keeps its
                // object, moves it, turns it to RotationY, reapplies the skin and action, then
                // calls Enter; any other man falls through to a fresh download.
                if (_post_Config != null && model == _post_Config.model && gameObject != null && type == ccType)
                {
                    this.gameObject.transform.position = pos;
                    if (_post_Config != null)
                    {
                        this.gameObject.transform.localEulerAngles = new Vector3(0, _post_Config.RotationY, 0);
                        if (skeletonAnimation != null)
                            try
                            {
                                skeletonAnimation.initialSkinName = _post_Config.skin;
                                skeletonAnimation.Initialize(true);
                                skeletonAnimation.state.SetAnimation(0, _post_Config.action, true);
                            }
                            catch
                            {
                                // If setting the configured action throws, the skin is reapplied
                                // and the looping Stand animation is used instead.
                                skeletonAnimation.initialSkinName = _post_Config.skin;
                                skeletonAnimation.Initialize(true);
                                skeletonAnimation.state.SetAnimation(0, Enum_anim.Stand.ToString(), true);
                            }
                    }
                    Enter ();
                    return;
                }
            }
            else if (type == Enum_CCType.biaoche && model == _post_Config.model && gameObject != null && type == ccType)
            {
                // A cart whose model matches and whose object exists is reused as is: only Enter
                // runs, with no move, turn or skin change.
                Enter();
                return;
            }

            // From here the object comes from a download, so CreateState 1 makes DownSpineBack run
            // Init when the prefab arrives.
            CreateState = 1;
            GameCtrl.OnFixedUpdate -= Update;
            GameCtrl.OnFixedUpdate += Update;
            switch (type)
            {
                // A man needs an attribute config; without one nothing is downloaded. The post
                // config's model and skin take precedence over the attribute config's prefab, and
                // the attribute config's effects are queued for the pool in both cases.
                case Enum_CCType.man:
                    //人物
                    if (_attribute_Config == null) return;
                    
                    if (_post_Config != null)
                    {
                        skin = _post_Config.skin;
                        model = _post_Config.model;
                        ManagerBase<DownLoadManager>.instance.AddDown(_post_Config.model, Enum_abType.Spine, DownSpineBack);
                    }
                    else
                    {
                        model = _attribute_Config.prefab;
                        ManagerBase<DownLoadManager>.instance.AddDown(_attribute_Config.prefab, Enum_abType.Spine, DownSpineBack);
                    }
                    InitPoolGo(_attribute_Config);
                    break;
                case Enum_CCType.biaoche:
                    //镖车
                    model = _post_Config.model;
                    ManagerBase<DownLoadManager>.instance.AddDown(_post_Config.model, Enum_abType.Spine, DownSpineBack);
                    break;
                case Enum_CCType.hero:
                    if (rankList_Config != null)
                    {
                        this.rankList_Config = rankList_Config;
                        model = rankList_Config.model;
                        ManagerBase<DownLoadManager>.instance.AddDown(rankList_Config.model, Enum_abType.Spine, DownSpineBack);
                    }
                    break;
            }
        }

        /// <summary>
        /// 初始化对象池资源
        /// </summary>
        /// <param name="_config"></param>
        private void InitPoolGo(Attribute_Config _config)
        {
            if (_config != null)
            {
                // The four effect lists are handled alike: a name already present as a pool key is
                // skipped, any other is queued for download with InitPoolDownBack as the callback.
                if (_config.changeFightEffectArr != null)
                    for (var i = 0; i < _config.changeFightEffectArr.Length; i++)
                        if (!ManagerBase<PoolManager>.instance.dict_pool.ContainsKey(_config.changeFightEffectArr[i]))
                            ManagerBase<DownLoadManager>.instance.AddDown(_config.changeFightEffectArr[i], Enum_abType.Effect,
                                InitPoolDownBack);

                if (_config.attackEffectArr != null)
                    for (var i = 0; i < _config.attackEffectArr.Length; i++)
                        if (!ManagerBase<PoolManager>.instance.dict_pool.ContainsKey(_config.attackEffectArr[i]))
                            ManagerBase<DownLoadManager>.instance.AddDown(_config.attackEffectArr[i], Enum_abType.Effect,
                                InitPoolDownBack);

                if (_config.hitEffectArr != null)
                    for (var i = 0; i < _config.hitEffectArr.Length; i++)
                        if (!ManagerBase<PoolManager>.instance.dict_pool.ContainsKey(_config.hitEffectArr[i]))
                            ManagerBase<DownLoadManager>.instance.AddDown(_config.hitEffectArr[i], Enum_abType.Effect,
                                InitPoolDownBack);

                if (_config.deathEffectArr != null)
                    for (var i = 0; i < _config.deathEffectArr.Length; i++)
                        if (!ManagerBase<PoolManager>.instance.dict_pool.ContainsKey(_config.deathEffectArr[i]))
                            ManagerBase<DownLoadManager>.instance.AddDown(_config.deathEffectArr[i], Enum_abType.Effect,
                                InitPoolDownBack);
            }
        }

        /// <summary>
        /// 加载资源下载完成后，生成后初始化对象池
        /// </summary>
        /// <param name="objs"></param>
        private void InitPoolDownBack(object[] objs)
        {
            var go = objs[0] as GameObject;
            var newGo = UnityEngine.Object.Instantiate(go);
            // Instantiate appends "(Clone)" to the name, so it is reset and the object handed to
            // InitPrefab carries the plain asset name.
            newGo.name = go.name;
            ManagerBase<PoolManager>.instance.InitPrefab(newGo);
        }

        /// <summary>
        /// Reuse moves the existing object to the stored pos and calls Enter; otherwise Init runs
        /// at once, and CreateState 0 keeps DownSpineBack from running Init a second time.
        /// </summary>
        public virtual void Create()
        {
            if (gameObject != null)
            {
                this.transform.position = pos;
                Enter();
                return;
            }

            Init();
            CreateState = 0;
            GameCtrl.OnFixedUpdate += Update;
        }

        protected virtual void NavDone()
        {
        }

        public float speed = 2f;

        public void Update()
        {
            // Arrival uses Unity's Vector3 equality, which allows a tiny tolerance; isNav is
            // cleared before NavDone so it fires once per walk, not again on the next tick.
            if (transform != null)
                if (isNav && transform.position == endPos)
                {
                    isNav = false;
                    NavDone();
                }

            EnterFrame();
        }

        public virtual void DownSpineBack(object[] obj)
        {
            if (obj.Length == 0) return;
            var go = obj[0] as GameObject;
            if (go == null) return;
            gameObject = GameObjectUtils.Instantiate(go, pos);
            transform = gameObject.transform;
            seeker = gameObject.AddComponent<Seeker>();
            aiLerp = gameObject.AddComponent<AILerp>();
            // With canSearch false AILerp never replans by itself; paths are requested only by Nav
            // through SearchPath. playerSpeed is just the starting speed, since Nav replaces it
            // with speed.
            aiLerp.canSearch = false;
            aiLerp.canMove = true;
            // AILerp's direction events go to the virtual hooks below, which do nothing here and
            // are for subclasses to override.
            aiLerp.OnLeftAndRightEvent += OnLeftAndRight;
            aiLerp.OnUpAndDownEvent += OnUpAndDown;
            aiLerp.speed = playerSpeed;
            aiLerp.enableRotation = false;
            
            if(CreateState == 1)
            Init();
            isLoadDone = true;
            
            if(loadDoneEvent != null)
            loadDoneEvent();
        }

        protected virtual void OnLeftAndRight(int obj)
        {
        }

        protected virtual void OnUpAndDown(int obj)
        {
        }

        public void StopNavigate()
        {
            if (aiLerp == null) return;
            aiLerp.canMove = false;
        }

        public Path PlayerNavigate(Vector2 pos)
        {
            return Nav(pos, null);
        }

        public Path PlayerNavigate(Vector2 pos, OnPathDelegate OnPathComplete)
        {
            return Nav(pos, OnPathComplete);
        }

        /// <summary>
        /// Needs DownSpineBack to have run, since aiLerp is created there. It records the target,
        /// marks the walk as active, applies speed, enables movement and asks AILerp for a path to
        /// pos.
        /// </summary>
        private Path Nav(Vector2 pos, OnPathDelegate OnPathComplete)
        {
            endPos = pos;
            isNav = true;
            aiLerp.speed = speed;
            aiLerp.canMove = true;
            aiLerp.destination = pos;
            aiLerp.SearchPath();
            return null;
        }
    }
}
