/*
 * Runs one stronghold's disciples, and its optional carriage, through two work loops. In carrying,
 * disciples shuttle between two configured points, which stacks cargo sprites and pays coins for
 * each delivery. In freighting, a team gathers at the carriage and a navigation team takes it to
 * an unlocked destination stronghold. Create polls until every controller has loaded and then
 * starts both loops. After that, the controllers report back through the CarryDone,
 * DiscipleStateDone and CarriageStateDone callbacks, whose numbered states move the freight cycle
 * on. The isActing flag pairs StopAction with ContinueAction, and the static roleDance fields are
 * shared by every instance so that celebrations across strongholds end together.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using DG.Tweening;
using ILRuntimeDemo.Hotfix.Factory;
using UnityEngine;
using UnityEngine.Events;

namespace HotFix_Project
{
    /// <summary>
    /// 据点运弟子AI（搬运）
    /// </summary>
    public class TransportAI : EntityObject
    {
        private CarriageController _carriageController;
        private List<DiscipleController> _discipleControllers;
        private List<DiscipleController> _enemyControllers;
        /// <summary>
        /// Created in Freight and replaced on every Freight call. It stays null until Freight first
        /// runs, so StopAction and RoleDance check it before stopping it.
        /// </summary>
        private NavTeamController _navTeamController;
        // 数据
        private OperateBuildingItem stronghold;
        /// <summary>
        /// Loaded again on every Carry from the stronghold's building id. CarryDone reads maxGoods
        /// from it.
        /// </summary>
        private MoveGoods_Config moveGoodsConfig;
        /// <summary>
        /// Counts the state 1 and state 3 reports in DiscipleStateDone. It is compared with
        /// discipleCount and reset to zero when they match, so the two phases share one counter.
        /// </summary>
        private int carriageNum;
        private Timewait _timewait;
        /// <summary>
        /// Created on first use from TimerManager. It is started when the freight team departs
        /// (state 1 complete) and ended in state 2, and the elapsed time sets the truck coin
        /// reward.
        /// </summary>
        private Timewait Timewait {
            get
            {
                if (_timewait == null) {
                    _timewait = ManagerBase<TimerManager>.instance.AddTimewait();
                }
                return _timewait;
            }
        }
        
        // 弟子个数
        private int discipleControllerCount;

        // 是否正在运货
        private bool isFreighting;

        /// <summary>
        /// Freight returns at once while this is true. Inside this class, only Release, Dispose and
        /// this setter clear it.
        /// </summary>
        public bool IsFreighting
        {
            get { return isFreighting; }
            set { isFreighting = value; }
        }

        /// <summary>
        /// Number of disciples a freight trip needs, parsed from the first entry of transportReq.
        /// States 1 and 3 wait for this many reports.
        /// </summary>
        private int discipleCount;
        
        /// <summary>
        /// The getter builds an empty list on first read, so reads through the property are never
        /// null. Methods that read _discipleControllers directly depend on the list already
        /// existing.
        /// </summary>
        public List<DiscipleController> DiscipleControllers
        {
            get
            {
                if (_discipleControllers == null) {
                    _discipleControllers = new List<DiscipleController>();
                }
                return _discipleControllers;
            }
            set { _discipleControllers = value; }
        }

        /// <summary>
        /// Same lazy creation as DiscipleControllers.
        /// </summary>
        public List<DiscipleController> EnemyControllers
        {
            get
            {
                if (_enemyControllers == null) {
                    _enemyControllers = new List<DiscipleController>();
                }
                return _enemyControllers;
            }
            set { _enemyControllers = value; }
        }

        public CarriageController CarriageController
        {
            get { return _carriageController; }
            set { _carriageController = value; }
        }

        public void Create(OperateBuildingItem stronghold)
        {
            // Polls every 0.5 seconds. The callback returns false while any disciple or the
            // carriage is still loading, and true once work has been dispatched.
            ManagerBase<TimerManager>.instance.AddTimerLoop(0.5f, () =>
            {
                if (this.DiscipleControllers == null && this.CarriageController == null)
                {
                    return true;
                }

                bool allLoaded = true;
                for (int i = 0; i < this.DiscipleControllers.Count; i++)
                {
                    DiscipleController discipleController = this.DiscipleControllers[i];
                    if (!discipleController.isLoadDone)
                    {
                        allLoaded = false;
                        break;
                    }
                }
            
                if (!allLoaded)
                {
                    return false;
                }

                // With no carriage, allLoaded keeps the disciples' result. Otherwise the
                // carriage's load flag alone decides at this point.
                if (this.CarriageController != null)
                {
                    allLoaded = this.CarriageController.isLoadDone;
                }
                if (!allLoaded)
                {
                    return false;
                }
                // Set here so that a later StopAction takes effect.
                isActing = true;
            
                // Assigned only after loading, because Carry and Freight both read it. Carry
                // returns early while it is null.
                this.stronghold = stronghold;
                if (this.DiscipleControllers != null && this.CarriageController == null) {
                    Carry();
                }
                
                // Freight runs before Carry so that its team is already in Freight state.
                // GetCarryDiscipleControllers then leaves those disciples out, and if Freight
                // starts no trip, every disciple is offered to Carry.
                if (this.DiscipleControllers != null && this.CarriageController != null) {
                    Freight();
                    Carry();
                }
                
                return true;
            });
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public void Refresh()
        {
            // Repeats Create's dispatch without the load wait. Freight still returns at once while
            // a trip is in progress.
            if (this.DiscipleControllers != null && this.CarriageController == null)
            {
                Carry();
            }
            
            if (this.DiscipleControllers != null && this.CarriageController != null)
            {
                Freight(true);
                Carry();
            }
        }

        /// <summary>
        /// Static, so every TransportAI shares it. RoleDance adds one for each disciple sent to
        /// celebrate, and DiscipleStateDone case 5 starts the dance once roleDance holds that many.
        /// </summary>
        private static int roleDanceCount;
        private static List<DiscipleController> roleDance;

        /// <summary>
        /// 弟子跳舞
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="dis"></param>
        public void RoleDance(Vector3 pos,float dis)
        {
            for (int i = 0; i < _discipleControllers.Count; i++)
            {
                DiscipleController discipleController = _discipleControllers[i];
                // Only disciples within dis of pos celebrate. Those in any other state are left
                // alone.
                if (Vector3.Distance(discipleController.transform.position, pos) <= dis)
                {
                    // Cleared so that the ContinueAction scheduled after the dance is not ignored.
                    isActing = false;
                    switch (discipleController.State)
                    {
                        case Enum_DiscipleState.Idle:
                            roleDanceCount++;
                            discipleController.ToCelebrate(GetRandomPos(pos),DiscipleStateDone);
                            break;
                        case Enum_DiscipleState.Carry:
                            roleDanceCount++;
                            discipleController.ToCelebrate(GetRandomPos(pos),DiscipleStateDone);
                            break;
                        case Enum_DiscipleState.Freight:
                            if (_discipleControllers == null) return;
                            if (_navTeamController != null)
                            {
                                // A freighting disciple also halts the whole navigation team
                                // before it celebrates.
                                _navTeamController.Stop();       
                            }
                            roleDanceCount++;
                            discipleController.ToCelebrate(GetRandomPos(pos),DiscipleStateDone);
                            break;
                    }
                }
            }
        }

        private Vector3 GetRandomPos(Vector3 pos)
        {
            // Samples random points within 1 unit of pos on x and y, with z set to 0, and returns
            // the first one whose nearest A* node is walkable. It tries eleven samples (i from 0
            // to 10), then falls back to pos itself.
            int i = 0;
            while (true)
            {
                Vector3 rPos = new Vector3(UnityEngine.Random.Range(pos.x - 1, pos.x + 1), UnityEngine.Random.Range(pos.y - 1, pos.y + 1));
                if (AstarPath.active.GetNearest(rPos).node.Walkable) {
                    return rPos;
                }

                if (i >= 10) {
                    return pos;
                }
                i++;
            }
        }

        /// <summary>
        /// 停止弟子行动
        /// </summary>
        public void StopAction()
        {
            // Repeated stops do nothing until Create or ContinueAction sets isActing again.
            if (!isActing) return;
            isActing = false;
            if (_discipleControllers == null) return;
            
            if (_navTeamController != null)
            {
                _navTeamController.Stop();       
            }

            for (int i = 0; i < _discipleControllers.Count; i++)
            {
                DiscipleController discipleController = _discipleControllers[i];
                // Every disciple is made active before Stop, whatever its state.
                discipleController.gameObject.SetActive(true);
                discipleController.Stop();
            }
        }
     
        /// <summary>
        /// 防止ro程序 重复执行
        /// </summary>
        private bool isActing;
        /// <summary>
        /// 继续弟子行动
        /// </summary>
        public void ContinueAction()
        {
            // Resumes each disciple according to its state. Freight disciples head to a point 0.2
            // above the carriage, Carry disciples go back to startPos with CarryDone, and Idle
            // disciples return to birthPoint. Disciples in other states are not resumed.
            if (isActing) return;
            isActing = true;
            Debuger.Log(this, Color.white, "弟子{0}", _discipleControllers.Count);
            for (int i = 0; i < _discipleControllers.Count; i++)
            {
                DiscipleController discipleController = _discipleControllers[i];
                if (discipleController.State == Enum_DiscipleState.Freight)
                {
                    discipleController.Continue(new Vector2(CarriageController.transform.position.x,CarriageController.transform.position.y + 0.2f),DiscipleStateDone);
                }
                else if(discipleController.State == Enum_DiscipleState.Carry)
                {
                    discipleController.Continue(discipleController.startPos, CarryDone);
                }
                else if (discipleController.State == Enum_DiscipleState.Idle)
                {
                    discipleController.Continue(discipleController.birthPoint);
                }
            }

            if (CarriageController != null)
            {
                // Restores full opacity on the carriage.
                CarriageController.alpha = 1;
            }
        }

        /// <summary>
        /// 开始搬运
        /// </summary>
        private void Carry()
        {
            if (stronghold == null)
            {
                return;
            }
            
            moveGoodsConfig = ManagerBase<XmlManager>.instance.GetConfigData<MoveGoods_Config>(stronghold.buildingid);

            if (moveGoodsConfig == null)
            {
                return;
            }

            // Deliveries per cargo sprite, used by CarryDone. Zero means one sprite per delivery.
            jgNum = moveGoodsConfig.jgNum;
            
            List<DiscipleController> discipleControllers = GetCarryDiscipleControllers();

            if (discipleControllers.Count <= 0)
            {
                return;
            }
            
            // When moveGoodsConfig.person is nonzero, the loop stops at that many candidates; zero
            // lets every candidate carry. Disciples already carrying count toward the limit but
            // are not restarted, so a Refresh does not reset their trips. For example, person 2
            // with candidates [Carry, Idle, Idle] starts only the second one.
            for (int i = 0; i < discipleControllers.Count; i++)
            {
                if (moveGoodsConfig.person != 0)
                {
                    if (i == moveGoodsConfig.person)
                    {
                        return;
                    }
                }
                
                DiscipleController discipleController = discipleControllers[i];
                if (discipleController.State != Enum_DiscipleState.Carry)
                {
                    // Speeds, end points and hide time from the config apply only to disciples
                    // that start carrying here.
                    discipleController.bhSpeed = moveGoodsConfig.bhSpeed;
                    discipleController.unSpeed = moveGoodsConfig.unbhSpeed;
                    discipleController.startPos = StringUtils.ParsePos(moveGoodsConfig.startPos);
                    discipleController.endPos = StringUtils.ParsePos(moveGoodsConfig.endPos);
                    discipleController.State = Enum_DiscipleState.Carry;
                    discipleController.carryTimer = moveGoodsConfig.hideTime;
                    discipleController.GoCarry(CarryDone);
                }
            }
        }

        /// <summary>
        /// Deliveries counted since the last AddCargo.
        /// </summary>
        private int cargoNum;

        /// <summary>
        /// Cargo sprites stacked since the last AddCargo. It sets each new sprite's height offset.
        /// </summary>
        private int cargoCount;

        private int jgNum;

        /// <summary>
        /// 搬运货当
        /// </summary>
        /// <param name="localID"></param>
        /// <param name="jgCount"></param>
        /// <param name="endPos"></param>
        private void CarryDone(int localID, int jgCount, Vector2 endPos,float doneTime)
        {

            // With jgNum 0, each delivery adds a sprite stacked 0.4 higher than the previous one.
            // Once cargoNum reaches maxGoods, the method returns before the coin reward, so a full
            // pile pays nothing.
            if (jgNum == 0)
            {
                if (cargoNum == moveGoodsConfig.maxGoods)
                {
                    return;
                }

                cargoNum++;
                cargoCount++;
                CargoController cargoController =
                    EntityFactory.InstanceEntity<CargoController>(Enum_Entity.Cargo.ToString() + stronghold.buildingid);
                cargoController.endPos = endPos;
                cargoController.cargoNum = cargoNum;
                var buildingData = ManagerBase<StrongholdManager>.instance
                    .GetBuildingDataByID(stronghold.buildingid);

                cargoController.Create("building_img_cargos_" + buildingData.buildingYunHuo,
                    new Vector2(endPos.x, endPos.y + cargoCount * 0.4f));
            }
            else
            {
                // A sprite is added every jgNum deliveries. After maxGoods sprites, later
                // deliveries only pay coins. For example, with jgNum 3 and maxGoods 2, deliveries
                // 3 and 6 add sprites, and from the seventh on, 6/3 equals 2 and only the reward
                // runs.
                if (cargoNum / jgNum == moveGoodsConfig.maxGoods)
                {
                    int num = ManagerBase<RoleManager>.instance.role.roleOperateData.AddCoinMoveGoods(stronghold.buildingid, doneTime);
                    ManagerBase<UIManager>.instance.Show3DTip("+" + num,new Vector2(endPos.x, endPos.y + 2.5f));
                    return;
                }
                
                cargoNum++;
               
                if (cargoNum % jgNum == 0)
                {
                    cargoCount++;
                    CargoController cargoController =
                        EntityFactory.InstanceEntity<CargoController>(Enum_Entity.Cargo.ToString() + stronghold.buildingid);
                    cargoController.endPos = endPos;
                    cargoController.cargoNum = cargoNum;
                    var buildingData = ManagerBase<StrongholdManager>.instance.GetBuildingDataByID(stronghold.buildingid);
                
                    cargoController.Create("building_img_cargos_" + buildingData.buildingYunHuo,
                        new Vector2(endPos.x, endPos.y + cargoCount * 0.2f));

                }
            }

            Debuger.Log(this, Color.green, "{0}弟子搬货时间{1}", stronghold.buildingid, doneTime);

            // Reached by every delivery that was not stopped above, so each delivery while the
            // pile is growing also pays coins.
            int coin = ManagerBase<RoleManager>.instance.role.roleOperateData.AddCoinMoveGoods(stronghold.buildingid, doneTime);
            ManagerBase<UIManager>.instance.Show3DTip("+" + coin,new Vector2(endPos.x, endPos.y + 2.5f));
        }

        /// <summary>
        /// 弟子回家
        /// </summary>
        /// <param name="id"></param>
        private void IdleDone(int id)
        {
            DiscipleController discipleController = GetDiscipleController(id);
            discipleController.BackIdle();
        }

        /// <summary>
        /// 添加到运输队列
        /// </summary>
        private void AddCargo()
        {
            // Clears the pile for a departing trip. It releases the sprites by their shared key,
            // lets the carriage show cargoCount stacks, and zeroes both counters so CarryDone
            // starts a fresh pile.
            EntityFactory.ReleaseEntity(Enum_Entity.Cargo.ToString() + stronghold.buildingid);
            var buildingData = ManagerBase<StrongholdManager>.instance.GetBuildingDataByID(this.stronghold.buildingid);
            this.CarriageController.showCargo(cargoCount,buildingData.buildingYunHuo);
            cargoNum = 0;
            cargoCount = 0;
        }

        private OperateBuildingItem crtBldData;
        private int DiscipleState;
        /// <summary>
        /// 运货
        /// </summary>
        private void Freight(bool isRefresh = false)
        {
            if (isFreighting) return;
            // transportReq holds the disciple count first and the minimum truck level second.
            Stronghold_Config strongholdConfig = ManagerBase<XmlManager>.instance.GetConfigData<Stronghold_Config>(stronghold.buildingid);
            string[] transportReq = strongholdConfig.transportReq.Split(',');
            discipleCount = int.Parse(transportReq[0]);
            int truckLv = stronghold.buildingTruck;
            // Truck config id. For example, building 12 at truck level 2 gives 120000 plus the
            // Truck enum value plus 2.
            int cfgId = stronghold.buildingid * 10000 + (int)Enum_OperateType.Truck + truckLv;
            Post_Config carriageConfig = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(cfgId);
            // The team is instantiated and configured even when the requirement check below fails.
            _navTeamController = EntityFactory.InstanceEntity<NavTeamController>(Enum_Entity.NavTeam.ToString());
            _navTeamController.buildingItem = stronghold;
            _navTeamController.carriageCfg = carriageConfig;
            _navTeamController.CarriageController = this.CarriageController;
            // Requires enough disciples on the building and a truck level at least the required
            // one.
            if (stronghold.buildingDiZi >= discipleCount && stronghold.buildingTruck >= int.Parse(transportReq[1]))
            {
                string[] transportEnds = strongholdConfig.transportEnd.Split(',');
                
                // Random.Range with integers excludes 50, so the result 0 or 1 picks one of the
                // first two transportEnd entries. If that stronghold is locked, the other one is
                // tried. If both are locked, no trip starts and isFreighting stays false, so a
                // later Refresh tries again.
                int endIndex = UnityEngine.Random.Range(5, 50) % 2;
                string endID = transportEnds[endIndex];
                if (!ManagerBase<StrongholdManager>.instance.IsUnlockStronghold(endID))
                {
                    if (endIndex == 0)
                    {
                        endID = transportEnds[1];
                        if (!ManagerBase<StrongholdManager>.instance.IsUnlockStronghold(endID))
                        {
                            return;
                        }
                    }
                    else
                    {
                        endID = transportEnds[0];
                        if (!ManagerBase<StrongholdManager>.instance.IsUnlockStronghold(endID))
                        {
                            return;
                        }
                    }
                }

                Vector2 endPos = StringUtils.ParsePos(ManagerBase<XmlManager>.instance.GetConfigData<Stronghold_Config>(int.Parse(endID)).entrancePos);
                this.CarriageController.endPos = endPos;
                _navTeamController.endPos = endPos;
                Vector3 startPos = this.CarriageController.transform.position;
                // The first discipleCount disciples in list order are taken, whatever their state,
                // and they leave carrying because their state becomes Freight.
                for (int i = 0; i < int.Parse(transportReq[0]); i++)
                {
                    DiscipleController discipleController = DiscipleControllers[i];
                    discipleController.startPos = startPos;
                    discipleController.endPos = endPos;
                    discipleController.State = Enum_DiscipleState.Freight;
                    discipleController.GoCarriage(DiscipleStateDone);
                    _navTeamController.DiscipleControllers.Add(discipleController);
                }

                _navTeamController.Create();
                // Set only after the team is created, so the early exits above allow a retry.
                isFreighting = true;
            }
        }
        
        /// <summary>
        /// 弟子运输状态回调函数
        /// </summary>
        /// <param name="id"></param>
        /// <param name="state"></param>
        /// <param name="discipleController"></param>
        private void DiscipleStateDone(int id, int state, DiscipleController discipleController)
        {
            switch (state)
            {
                // State 1 is counted for each freight disciple. When discipleCount have reported,
                // the disciples and the nav team start transporting, the cargo pile moves into the
                // carriage, and the trip timer starts.
                case 1:
                    carriageNum++;
                    if (discipleCount == carriageNum)
                    {
                        for (int j = 0; j < _discipleControllers.Count; j++)
                        {
                            DiscipleController discipleController1 = _discipleControllers[j];
                            if (discipleController1.State == Enum_DiscipleState.Freight)
                            {
                                discipleController1.StartTransport(DiscipleStateDone);
                            }
                        }

                        carriageNum = 0;
                        _navTeamController.StartTransport(DiscipleStateDone);
                        AddCargo();
                        Timewait.Start();
                    }

                    break;
                // Ends transport for freight disciples, clears carry state for carriers, and turns
                // the timed trip length into truck coins that the carriage displays.
                case 2:
                    for (int i = 0; i < _discipleControllers.Count; i++)
                    {
                        DiscipleController discipleController1 = _discipleControllers[i];
                        
                        if (discipleController1.State == Enum_DiscipleState.Freight)
                        {
                            discipleController1.EndTransport(DiscipleStateDone);
                        }

                        if (discipleController1.State == Enum_DiscipleState.Carry)
                        {
                            discipleController1.ClearCarryState();
                        }
                 
                    }
                    float doneTime =  Timewait.End();
                    int coin = ManagerBase<RoleManager>.instance.role.roleOperateData.AddCoinTruck(stronghold.buildingid, doneTime);
                    CarriageController.EndTransport(coin);
                    break;
                // Each report sends that disciple back to idle. When all have reported, the
                // carriage refreshes with CarriageStateDone as its callback.
                case 3:
                    carriageNum++;
                    DiscipleController dp = GetDiscipleController(id);
                    dp.BackIdle();
                    if (discipleCount == carriageNum)
                    {
                        carriageNum = 0;
                        this.CarriageController.Refresh(CarriageStateDone);
                    }
                    break;
                case 4:
                    break;
                // A celebrating disciple has arrived. The shared static list collects arrivals
                // from every instance until it matches roleDanceCount.
                case 5:
                    discipleController.PlayAnim(Enum_anim.Stand);
                    if (roleDance == null) {
                        roleDance = new List<DiscipleController>();
                    }
                    roleDance.Add(discipleController);
                    if (roleDance.Count == roleDanceCount) {
                        for (int i = 0; i < roleDance.Count; i++) {
                            DiscipleController dc = roleDance[i];
                            // Range(0, 3) yields 0, 1 or 2, so roughly one dancer in three shows
                            // the bubble.
                            int roll = UnityEngine.Random.Range(0, 3);
                            if (roll == 2) {
                                dc.PlayBubble("\\万岁/");
                            }
                            dc.PlayAnim(Enum_anim.Dance);
                        }

                        // Two seconds later, each distinct stronghold among the dancers is resumed
                        // once through the GameManager lookup by strongID. The static count and
                        // list are then reset for the next celebration.
                        ManagerBase<TimerManager>.instance.AddTimer(2, () => {
                            List<int> ids = new List<int>();
                            for (int i = 0; i < roleDance.Count; i++) {
                                DiscipleController dc = roleDance[i];
                                if (ids.Contains(dc.strongID)) {
                                    continue;
                                }
                                TransportAI transportAI = ManagerBase<GameManager>.instance._transportAis[dc.strongID];
                                ids.Add(dc.strongID);
                                transportAI.ContinueAction();
                            }
                        
                            roleDanceCount = 0;
                            roleDance.Clear();
                            roleDance = null;
                        });
                    }
                    break;
            }
        }
        /// <summary>
        /// 主船运输状态回调函数
        /// </summary>
        /// <param name="state"></param>
        private void CarriageStateDone(int state)
        {
            // State 2 sends freight disciples back to the carriage, which starts a new gathering
            // round counted by DiscipleStateDone case 1. State 1 is ignored.
            switch (state)
            {
                case 1:
                    break;
                case 2:
                    for (int i = 0; i < _discipleControllers.Count; i++)
                    {
                        DiscipleController discipleController = _discipleControllers[i];
                        if (discipleController.State == Enum_DiscipleState.Freight)
                            discipleController.GoCarriage(DiscipleStateDone);
                    }
                    break;
            }
        }
        
        /// <summary>
        /// 通过ID获取弟子控制器
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private DiscipleController GetDiscipleController(int id)
        {
            // Linear search by discipleID. It returns null when no disciple matches.
            for (int i = 0; i < DiscipleControllers.Count; i++)
            {
                DiscipleController discipleController = DiscipleControllers[i];
                if (id == discipleController.discipleID)
                {
                    return discipleController;
                }
            }

            return null;
        }

        /// <summary>
        /// 获取可搬运弟子
        /// </summary>
        /// <returns></returns>
        private List<DiscipleController> GetCarryDiscipleControllers()
        {
            // Keeps Idle and Carry disciples in list order, so disciples in Freight or any other
            // state are never offered carrying.
            List<DiscipleController> discipleControllers = new List<DiscipleController>();
            for (int i = 0; i < _discipleControllers.Count; i++)
            {
                DiscipleController discipleController = this._discipleControllers[i];
                if (discipleController.State == Enum_DiscipleState.Idle || discipleController.State == Enum_DiscipleState.Carry)
                {
                    discipleControllers.Add(discipleController);
                }
            }
            
            return discipleControllers;
        }
        
        protected override void Release()
        {
            // Only the freight flag is reset. Lists, the timer and the nav team keep their values.
            isFreighting = false;
        }

        public override void Dispose()
        {
            isFreighting = false;
        }
    }
}
