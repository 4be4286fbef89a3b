/*
 * Moves a transport team, a carriage and its disciples, along an A* path as one unit. Init builds
 * an empty root at the carriage, parents the members to it and adds a Seeker and an AILerp whose
 * direction events re-lay the disciples in a fixed formation for each facing. StartTransport
 * reattaches the disciples, restores the formation and navigates to endPos. On arrival NavDone
 * reports to the caller, and EndTransport detaches the disciples and, after a delay, returns the
 * team to startPos. Stop detaches the disciples and halts navigation without reporting.
 */
using DG.Tweening;
using ILRuntimeDemo.Hotfix.Factory;
using Pathfinding;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    public class NavTeamController : GameDynamicPlayer
    {
        /// <summary>
        /// Passed as the second argument of the completion callback; StartTransport sets it to 2.
        /// </summary>
        int navStatus;//1:寻路到点2：寻路到据点3:寻路到下一建筑4:寻路到宿营地
        CarriageController _carriageController;
        List<DiscipleController> _discipleControllers;
        public OperateBuildingItem buildingItem;
        public Vector3 endPos;
        public Vector3 startPos;
        /// <summary>
        /// Current facing of the formation: 1 and 2 come from OnUpAndDown(1) and OnUpAndDown(0), 3
        /// and 4 from OnLeftAndRight(0) and OnLeftAndRight(nonzero), and 0 means no layout has been
        /// applied. Each handler skips the re-layout while the value already matches.
        /// </summary>
        int direction;

        /// <summary>
        /// Completion callback from StartTransport, called once with (0, navStatus, null) and then
        /// cleared.
        /// </summary>
        Action<int, int, DiscipleController> DiscipleStateDoneEvent;
        protected override void Release()
        {
            
        }

        public override void Dispose()
        {
            
        }
        /// <summary>
        /// The getter creates an empty list on demand, but Init and the other methods read the
        /// backing field directly, so a team whose list was never assigned skips Init.
        /// </summary>
        public List<DiscipleController> DiscipleControllers
        {
            get
            {
                if (_discipleControllers == null)
                {
                    _discipleControllers = new List<DiscipleController>();
                }
                return _discipleControllers;
            }
            set
            {
                _discipleControllers = value;
            }
        }
        public CarriageController CarriageController
        {
            get
            {
                return _carriageController;
            }

            set
            {
                _carriageController = value;
            }
        }
        public Post_Config carriageCfg;
        protected override void Init()
        {
            // All three must be assigned before Init runs; otherwise no team object, Seeker or
            // AILerp is created.
            if (buildingItem==null || _discipleControllers == null || _carriageController == null)
            {
                return;
            }
            // The team root is named after the building id and placed at the carriage's world
            // position, which is also kept as startPos for EndTransport to return to.
            gameObject = new GameObject(string.Format("{0}_Team", buildingItem.buildingid));
            gameObject.transform.SetParent(GameRoot.GameRootGo.transform, false);
            transform = gameObject.transform;
            transform.position = _carriageController.transform.position;
            startPos = transform.position;
            // Carriage and disciples become children of the team root so they move along as AILerp
            // moves the root; SetParent keeps their world positions here.
            _carriageController.transform.SetParent(transform);
            for (int i = 0; i < _discipleControllers.Count; i++)
            {
                _discipleControllers[i].transform.SetParent(transform);
            }
            seeker = gameObject.AddComponent<Seeker>();
            aiLerp = gameObject.AddComponent<AILerp>();
            // Paths are only requested through PlayerNavigate; the lerp's own searching and
            // rotation are off, and facing is handled by the direction events instead.
            aiLerp.canSearch = false;
            aiLerp.canMove = true;
            aiLerp.OnLeftAndRightEvent += OnLeftAndRight;
            aiLerp.OnUpAndDownEvent += OnUpAndDown;
            aiLerp.enableRotation = false;
        }
        public void Stop()
        {
            // Disciples go back under the game root and stay where they are while the team halts;
            // the carriage stays under the team.
            if (_discipleControllers != null)
            {
                isNav = false;
                for (int i = 0; i < _discipleControllers.Count; i++)
                {
                    _discipleControllers[i].transform.SetParent(GameRoot.GameRootGo.transform);
                }
            }
            StopNavigate();
        }
        public void Continue()
        {
            
        }
        public void StartTransport(Action<int, int, DiscipleController> CallBack)
        {
            // Disciples were detached by EndTransport or Stop, so they are reattached first.
            for (int i = 0; i < _discipleControllers.Count; i++)
            {
                _discipleControllers[i].transform.SetParent(transform);
            }
            // Resetting direction to 0 before calling the matching handler gets past its
            // same-direction guard, so the formation offsets for the last facing are written again
            // to the reattached disciples. A team last at facing 3, for example, runs
            // OnLeftAndRight(0) and gets the facing-3 layout back.
            if (direction!=0)
            {
                switch (direction)
                {
                    case 1:
                        direction = 0;
                        OnUpAndDown(1);
                        break;
                    case 2:
                        direction = 0;
                        OnUpAndDown(0);
                        break;
                    case 3:
                        direction = 0;
                        OnLeftAndRight(0);
                        break;
                    case 4:
                        direction = 0;
                        OnLeftAndRight(1);
                        break;
                    default:
                        break;
                }
            }
            // Travel speed comes from the carriage config, and navStatus 2 is what the callback
            // will report.
            speed = carriageCfg.speed;
            navStatus = 2;
            DiscipleStateDoneEvent = CallBack;
            PlayerNavigate(endPos);
        }
        /// <summary>
        /// Nonzero input lays the four disciple slots out for facing 4 and mirrors them with a
        /// 180-degree Y rotation; zero uses the facing-3 layout with no rotation. Disciples past
        /// index 3 keep their position and only get the rotation. The carriage is given the same
        /// input.
        /// </summary>
        protected override void OnLeftAndRight(int obj)
        {
            if (obj != 0)
            {
                if (direction != 4)
                {
                    for (int i = 0; i < _discipleControllers.Count; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                _discipleControllers[i].transform.localPosition = new Vector3(0.84f, 0.01f);
                                break;
                            case 1:
                                _discipleControllers[i].transform.localPosition = new Vector3(0.302f, -0.206f);
                                break;
                            case 2:
                                _discipleControllers[i].transform.localPosition = new Vector3(-0.94f, 0.06f);
                                break;
                            case 3:
                                _discipleControllers[i].transform.localPosition = new Vector3(-0.271f,-0.2f);
                                break;
                            default:
                                break;
                        }
                        _discipleControllers[i].transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                    }
                    _carriageController.OnLeftAndRightAction(obj);
                    direction = 4;
                }
            }
            else
            {
                if (direction != 3)
                {
                    for (int i = 0; i < _discipleControllers.Count; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                _discipleControllers[i].transform.localPosition = new Vector3(-0.647f, 0.7f);
                                break;
                            case 1:
                                _discipleControllers[i].transform.localPosition = new Vector3(-1.23f, 0.447f);
                                break;
                            case 2:
                                _discipleControllers[i].transform.localPosition = new Vector3(0.18f, -0.166f);
                                break;
                            case 3:
                                _discipleControllers[i].transform.localPosition = new Vector3(0.747f,0.06f);
                                break;
                            default:
                                break;
                        }
                        _discipleControllers[i].transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                    }
                    _carriageController.OnLeftAndRightAction(obj);
                    direction = 3;
                }
            }
        }
        /// <summary>
        /// Same pattern as OnLeftAndRight: input 1 gives facing 1 with mirrored disciples, and any
        /// other value gives facing 2 unrotated.
        /// </summary>
        protected override void OnUpAndDown(int obj)
        {
            if (obj == 1)
            {
                if (direction != 1)
                {
                    for (int i = 0; i < _discipleControllers.Count; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                _discipleControllers[i].transform.localPosition = new Vector3(0.571f, 0.791f);
                                break;
                            case 1:
                                _discipleControllers[i].transform.localPosition = new Vector3(1.206f, 0.419f);
                                break;
                            case 2:
                                _discipleControllers[i].transform.localPosition = new Vector3(-0.94f, 0.06f);
                                break;
                            case 3:
                                _discipleControllers[i].transform.localPosition = new Vector3(-0.271f, -0.2f);
                                break;
                            default:
                                break;
                        }
                        _discipleControllers[i].transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                    }
                    _carriageController.OnUpAndDownAction(obj);
                    direction = 1;
                }
            }
            else
            {
                if (direction != 2)
                {
                    for (int i = 0; i < _discipleControllers.Count; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                _discipleControllers[i].transform.localPosition = new Vector3(-1f, 0f);
                                break;
                            case 1:
                                _discipleControllers[i].transform.localPosition = new Vector3(-0.36f, -0.186f);
                                break;
                            case 2:
                                _discipleControllers[i].transform.localPosition = new Vector3(0.466f, 0.732f);
                                break;
                            case 3:
                                _discipleControllers[i].transform.localPosition = new Vector3(1f, 0.5f);
                                break;
                            default:
                                break;
                        }
                        _discipleControllers[i].transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                    }
                    _carriageController.OnUpAndDownAction(obj);
                    direction = 2;
                }
            }
        }

        protected override void NavDone()
        {
            // The callback runs before EndTransport and is cleared afterwards, so a later NavDone
            // does nothing.
            base.NavDone();
            if (DiscipleStateDoneEvent != null)
            {
                DiscipleStateDoneEvent(0, navStatus, null);
                EndTransport();
                DiscipleStateDoneEvent = null;
            }
        }

        public void EndTransport()
        {
            // Stops the lerp, clears the facing so the next StartTransport re-lays the formation,
            // and drops the disciples off at their current world positions.
            aiLerp.OnDisable();
            direction = 0;
            for (int i = 0; i < _discipleControllers.Count; i++)
            {
                _discipleControllers[i].transform.SetParent(GameRoot.GameRootGo.transform);
            }
            // Four seconds later the team root, now holding only the carriage, jumps back to
            // startPos and movement is re-enabled for another run.
            ManagerBase<TimerManager>.instance.AddTimer(4f, () =>{
                transform.position = startPos;
                aiLerp.OnEnable();
            });
        }
        protected override void Enter()
        {
            
        }

        protected override void EnterFrame()
        {
            
        }
    }
}
