/*
 * Builds and runs the map scene. CreateGame makes a sprite and a name label for every stronghold
 * in the building data. It then fills each unlocked stronghold with disciples, a carriage,
 * decorations, a transport AI and a radial fill, and sizes the player's fog mask by combat power.
 * Most stronghold state lives in dictionaries keyed by stronghold id, as an int or as a string,
 * and later calls such as UpStronghold, UnlockStronghold, CreateDisciple or CreateCarriage replace
 * or add one entry at a time. Touch input and the LookAt methods move the camera and keep its
 * first position so ResetCamera can put it back. Init must run before CreateGame, because Init
 * creates the collections that CreateGame fills.
 */
using DG.Tweening;
using ILRuntimeDemo.Hotfix.Factory;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace HotFix_Project
{
    /// <summary>
    /// A singleton reached through ManagerBase&lt;GameManager&gt;.instance. GeneratePlayer, the
    /// decoration helpers and OneMinuteProtect use that instance to call back into this same
    /// object.
    /// </summary>
    public class GameManager : ManagerBase<GameManager>
    {
        /// <summary>
        /// Every disciple, enemy, carriage and translucent preview created here is appended to this
        /// list.
        /// </summary>
        public List<GameDynamicPlayer> _gameDynamicPlayer;
        /// <summary>
        /// One TransportAI per stronghold id, created on first need by the Add*Controller helpers.
        /// It groups the stronghold's disciples, enemies and single carriage for navigation.
        /// </summary>
        public Dictionary<int, TransportAI> _transportAis;
        /// <summary>
        /// Stronghold sprites keyed by the building-data key string. The same string is the
        /// sprite's GameObject name. The upgrade paths destroy the entry's object and store a new
        /// renderer under the same key.
        /// </summary>
        Dictionary<string, SpriteRenderer> _strongholds;
        /// <summary>
        /// Legend-building sprites keyed by stronghold id. UpLegendStronghold destroys the previous
        /// sprite before storing a new one.
        /// </summary>
        Dictionary<int, SpriteRenderer> _legendstrongholds;
        /// <summary>
        /// Radial fill widgets keyed by stronghold id. They are filled by CreatStrongholdRadialFill
        /// and driven by the SetStrongholdRadialFill methods, which ignore unknown ids.
        /// </summary>
        Dictionary<int, StrongholdRadialFillController> _strongholdRadialFillControllers;
        public List<DiscipleController> _deathDiscipleControllers;
        /// <summary>
        /// 存储英雄榜里的弟子对象，以榜单ID为Key
        /// </summary>
        public Dictionary<int, DiscipleController> _rankHeroControllers;

        /// <summary>
        /// Clickable (type 1) decorations keyed by image name followed by decoration id.
        /// OnTouchObject looks touched objects up here by name, and CreateDecoration uses the key
        /// to skip duplicates.
        /// </summary>
        public Dictionary<string, DecorationController> MapClickDecorationDict;

        /// <summary>
        /// The player's fog mask. It is null until the first MaskExpand call, and until then
        /// isClickMask rejects every touch.
        /// </summary>
        MapMask mapMask;
        /// <summary>
        /// Enemy masks keyed by Mask_Config ID. The map is built by CreateEnemyMask once the player
        /// mask's first expansion calls it back.
        /// </summary>
        Dictionary<int, MapMask> enemyMaskMap;
        Vector3 _cameraPos;
        /// <summary>
        /// Saved orthographic size of the camera. A value of 0 means no position has been saved
        /// yet, so the first focus call records the view and later chained focus calls leave it
        /// alone.
        /// </summary>
        float cameraSize;
        /// <summary>
        /// True when a focus call has moved the camera, so ResetCamera knows to restore the saved
        /// view.
        /// </summary>
        bool clickStronghold;
        /// <summary>
        /// True only while CreateGame builds the initial scene. The create methods check it to skip
        /// their level-up effects.
        /// </summary>
        bool isCreate = false;

        /// <summary>
        /// Creates the shared collections and subscribes OnTouchObject to touch input.
        /// _strongholdItems is created later, by GenerateStronghold.
        /// </summary>
        public override void Init()
        {
            base.Init();
            GameInput.OnTouchObjectEvent += OnTouchObject;
            _gameDynamicPlayer = new List<GameDynamicPlayer>();
            _transportAis = new Dictionary<int, TransportAI>();
            _strongholds = new Dictionary<string, SpriteRenderer>();
            _legendstrongholds = new Dictionary<int, SpriteRenderer>();
            _deathDiscipleControllers = new List<DiscipleController>();
            _strongholdRadialFillControllers = new Dictionary<int, StrongholdRadialFillController>();
            _rankHeroControllers = new Dictionary<int, DiscipleController>();
            MapClickDecorationDict = new Dictionary<string, DecorationController>();
        }

        Vector3 cameraPos { get => _cameraPos; set => _cameraPos = value; }
        int crtBldID;
        int crtLegID;
        Enum_OperateType selectedType;
        OperateBuildingItem crtBldData;
        /// <summary>
        /// The order matters. GenerateStronghold fills _strongholds and starts the label download,
        /// and GeneratePlayer then builds the units and the fog mask. isCreate wraps only that
        /// build, so units created afterwards play their effects.
        /// </summary>
        public void CreateGame()
        {
            crtBldData = new OperateBuildingItem();
            Debug.Log("创建游戏");
            isCreate = true;

            //======生成一次性物体======
            GenerateStronghold();//生成寨子
            GameCamera.Create();//创建摄影机
            GameInput.Creat();//生成虚拟输入设备
            GeneratePlayer();
            isCreate = false;
            // RefreshMask resizes the fog whenever combat power changes. ReleaseGame removes this
            // subscription.
            ManagerBase<RoleManager>.instance.role.roleOperateData.OnZhanLiChanged += RefreshMask;

            // A keyboard hook: pressing A calls UpLegendStronghold with fixed ids, which replaces
            // that stronghold's sprite with the legend art.
            GameInput.OnKeyboardEvent += (code,status)=>
            {
                if (code == KeyCode.A)
                {
                    if (status == Enum_KeyboardStatus.Press)
                    {
                        UpLegendStronghold(1301, 1000);//初始化传奇建筑
                    }
                }
            };
        }

        /// <summary>
        /// Handles touches. All touches are ignored while GameData.isFire is set. A touch on layer
        /// 9, where the stronghold sprites live, or on layer 10 counts only when its position lies
        /// inside the player's fog mask.
        /// </summary>
        private void OnTouchObject(GameObject obj)
        {
            if (GameData.isFire)
            {
                return;
            }
            switch (obj.layer)
            {
                case 9:
                    if (isClickMask(obj.transform.position))
                    {
                        // The camera view is saved only on the first focus, so hopping between
                        // strongholds still returns to the original view in ResetCamera.
                        if (cameraSize == 0)
                        {
                            cameraPos = GameCamera._camera.transform.position;
                            cameraSize = GameCamera._camera.orthographicSize;
                        }
                        clickStronghold = true;

                        // Hides the floating stronghold name labels while the operate panel is
                        // open; ResetCamera shows them again.
                        SetActiveItemStrongholds(false);
                        GameCommon.CheckAndOpenUIOperatePanel(obj.name);
                    }

                    break;
                case 10:
                    if (isClickMask(obj.transform.position))
                    {
                        // Only decorations registered in MapClickDecorationDict react. Any other
                        // object on this layer is ignored.
                        if (MapClickDecorationDict.ContainsKey(obj.name))
                        {
                            MapClickDecorationDict[obj.name].OnClick();
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Centres the camera three units below the stronghold's position, saves the previous view
        /// if none is saved yet, and hides the name labels.
        /// </summary>
        public void LookAtStronghold(int id)
        {
            string key;
            Vector2 pos = ManagerBase<StrongholdManager>.instance.GetStrongholdPosAndRes(id, out key);

            if (cameraSize == 0)
            {
                cameraPos = GameCamera._camera.transform.position;
                cameraSize = GameCamera._camera.orthographicSize;
            }
            clickStronghold = true;
            GameCamera.LookAt(new Vector3(pos.x, pos.y - 3), 0);
            SetActiveItemStrongholds(false);
        }

        /// <summary>
        /// Focuses on a map point with the same three-unit downward offset. Unlike the other focus
        /// methods, it leaves the name labels as they are.
        /// </summary>
        public void LookAtPos(Vector2 pos)
        {
            clickStronghold = true;
            if (cameraSize == 0)
            {
                cameraPos = GameCamera._camera.transform.position;
                cameraSize = GameCamera._camera.orthographicSize;
            }
            GameCamera.LookAt(new Vector3(pos.x, pos.y - 3), 0);
        }


        /// <summary>
        /// Focuses the camera on a Transform through the GameCamera.LookAt overload, without the
        /// positional offset, and hides the name labels.
        /// </summary>
        public void LookAtPos(Transform transform)
        {
            clickStronghold = true;
            if (cameraSize == 0)
            {
                cameraPos = GameCamera._camera.transform.position;
                cameraSize = GameCamera._camera.orthographicSize;
            }
            GameCamera.LookAt(transform, 0);
            SetActiveItemStrongholds(false);
        }

        /// <summary>
        /// Chooses the focus target from the post config. When nameCoordinate is empty or "0", the
        /// camera goes to the post's building; otherwise it goes to the parsed coordinate. An
        /// unknown post id does nothing.
        /// </summary>
        public void LookPost(int postId)
        {
            Post_Config cfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(postId);
            if (cfg != null)
            {
                if (string.IsNullOrEmpty(cfg.nameCoordinate) || cfg.nameCoordinate == "0")
                {
                    LookAtStronghold(cfg.buildingId);
                }
                else
                {
                    LookAtPos(StringUtils.ParsePos(cfg.nameCoordinate));
                }
            }
        }

        /// <summary>
        /// Undoes the focus methods. It clears previews and the camera target, restores the saved
        /// view only if a focus happened, shows the labels again, and clears the saved size so the
        /// next focus saves afresh.
        /// </summary>
        public void ResetCamera()
        {
            CheckAlphaOthers();
            if (clickStronghold)
            {
                GameCamera.LookAt(cameraPos, cameraSize);
                clickStronghold = false;
            }
            SetActiveItemStrongholds(true);
            cameraSize = 0;

            // A mask refresh deferred by RefreshMask runs half a second after returning to the
            // main UI and is then cleared, so it runs once.
            if (BackMainUICallback != null)
            {
                ManagerBase<TimerManager>.instance.AddTimer(0.5f, () =>
                {
                    BackMainUICallback();
                    BackMainUICallback = null;
                });
            }
        }

        /// <summary>
        /// Creates one sprite per building-data entry. Unlocked buildings use the art and position
        /// for their current level. Locked ones use the config's map image and get the grey
        /// material. Each entry also queues a name label, and then any legend art the role owns is
        /// applied.
        /// </summary>
        private void GenerateStronghold()
        {
            _strongholdItems = new List<StrongholdItem>();
            Dictionary<string, OperateBuildingItem> buildingData = ManagerBase<StrongholdManager>.instance.GetBuildingData();
            foreach (var key in buildingData)
            {
                string pathKey;
                Vector2 pos;
                // buildingUnlock picks the art source: level-specific art from StrongholdManager,
                // or the config's map image while the building is still locked.
                if (key.Value.buildingUnlock)
                {
                    pos = ManagerBase<StrongholdManager>.instance.GetStrongholdPosAndResLV(key.Value.buildingid, key.Value.buildingLv, out pathKey);
                }
                else
                {
                    Stronghold_Config cfg = ManagerBase<XmlManager>.instance.GetConfigData<Stronghold_Config>(key.Value.buildingid);
                    pos = StringUtils.ParsePos(cfg.mapImgPos);
                    pathKey = cfg.mapImg;
                }

                SpriteRenderer spriteRenderer = GameObjectUtils.CreateSprite(key.Key, pos, pathKey);
                Material material = ManagerBase<MaterialManager>.instance.GetMaterial("material_grey");
                if (material != null && !key.Value.buildingUnlock)
                {
                    spriteRenderer.material = material;
                }
                spriteRenderer.gameObject.layer = 9;
                _strongholds.Add(key.Key, spriteRenderer);

                // The label anchor is the sprite's top-left corner, computed from the unadjusted
                // position before RefreshPos. For example, a sprite at (10, 5) with size (4, 2)
                // puts its label at (8, 6).
                float x = pos.x - spriteRenderer.size.x / 2;
                float y = spriteRenderer.size.y / 2 + pos.y;
                float _y = ManagerBase<StrongholdManager>.instance.GetStrongholdYAxisOffset(key.Value.buildingid, key.Value.buildingLv);
                if (spriteRenderer.name == "1012")
                {
                    spriteRenderer.sortingOrder = 0;
                }
                GameObjectUtils.RefreshPos(spriteRenderer.transform, _y, spriteRenderer);

                StrongholdItem item = new StrongholdItem();
                item.pos = new Vector2(x, y);
                item.name = key.Value.buildingName;
                _strongholdItems.Add(item);
            }
            // The label prefab loads asynchronously. ItemStrongholdName turns each queued
            // StrongholdItem into a real label when the download finishes, so labels can appear
            // after the sprites.
            ManagerBase<DownLoadManager>.instance.AddDown("itemStrongholdName", Enum_abType.Map, ItemStrongholdName);


            // The legend data comes from the last logged-in user's stored role. That user must be
            // present in dictRole, or the lookup throws.
            var data = ManagerBase<RoleManager>.instance.localData;
            Role role = data.dictRole[data.lastUserName];

            //给寨子设定剧情
            string id = "";
            StrongLegendItem strongLegendItem = null;
            foreach (var item in buildingData)
            {
                id = item.Value.buildingid.ToString();
                // dict_strongLegend is keyed by the building id as a string. A stronghold with an
                // entry gets its sprite replaced by the legend art through UpLegendStronghold.
                if (role.strongLegendData.dict_strongLegend.ContainsKey(id))
                {
                    strongLegendItem = role.strongLegendData.dict_strongLegend[id];
                    if (strongLegendItem != null)
                    {
                        UpLegendStronghold(strongLegendItem.legendBuildID, item.Value.buildingid);
                    }
                }
            }
        }

        /// <summary>
        /// Turns a locked stronghold into its level-1 form. The material swap uses render queue
        /// 3000, Unity's transparent queue. The greyed sprite is then destroyed and replaced by a
        /// new level-1 sprite under the same key, followed by a confetti effect. Unknown ids are
        /// ignored.
        /// </summary>
        public void UnlockStronghold(string id)
        {
            if (_strongholds.ContainsKey(id))
            {
                Material material = ManagerBase<MaterialManager>.instance.GetMaterial("material_sprite_1");
                if (material != null)
                {
                    _strongholds[id].material = material;
                    _strongholds[id].material.renderQueue = 3000;
                }
                if (_strongholds.ContainsKey(id + ""))
                {
                    UnityEngine.Object.Destroy(_strongholds[id + ""].gameObject);
                }
                Dictionary<string, OperateBuildingItem> buildingData = ManagerBase<StrongholdManager>.instance.GetBuildingData();
                if (buildingData.ContainsKey(id + ""))
                {
                    OperateBuildingItem item = buildingData[id + ""];
                    string pathKey;
                    Vector2 pos = ManagerBase<StrongholdManager>.instance.GetStrongholdPosAndResLV(item.buildingid, 1, out pathKey);
                    SpriteRenderer spriteRenderer = GameObjectUtils.CreateSprite(id + "", pos, pathKey);
                    spriteRenderer.gameObject.layer = 9;
                    float y = ManagerBase<StrongholdManager>.instance.GetStrongholdYAxisOffset(item.buildingid, 1);
                    if (spriteRenderer.name == "1012")
                    {
                        spriteRenderer.sortingOrder = 0;
                    }
                    GameObjectUtils.RefreshPos(spriteRenderer.transform, y, spriteRenderer);
                    _strongholds[id + ""] = spriteRenderer;
                    ManagerBase<EffectManager>.instance.PlayEffect("effect_ConfettiBlastRed", pos);
                }
            }
        }

        /// <summary>
        /// Download callback for the label prefab. It returns early when nothing was loaded. Each
        /// label is placed at the anchor stored for its stronghold and shows its name.
        /// </summary>
        private void ItemStrongholdName(object[] obj)
        {
            if (obj == null || obj[0] == null)
                return;
            GameObject prefab = obj[0] as GameObject;

            for (int i = 0; i < _strongholdItems.Count; i++)
            {
                GameObject go = GameObjectUtils.Instantiate(prefab);
                go.transform.Find("Text").GetComponent<TextMeshPro>().text = _strongholdItems[i].name;
                // StrongholdItem is a struct, so a changed copy must be written back into the
                // list. The new value keeps only the label Transform, because the position and
                // name are no longer needed.
                StrongholdItem item = new StrongholdItem();
                go.transform.position = _strongholdItems[i].pos;
                item.tf = go.transform;
                _strongholdItems[i] = item;
            }
        }

        /// <summary>
        /// Shows or hides every name label. The null checks cover calls made before
        /// GenerateStronghold has run and before the label prefab has arrived.
        /// </summary>
        public void SetActiveItemStrongholds(bool active)
        {
            if (_strongholdItems == null)
            {
                return;
            }
            for (int i = 0; i < _strongholdItems.Count; i++)
            {
                if (_strongholdItems[i].tf != null)
                    _strongholdItems[i].tf.gameObject.SetActive(active);
            }
        }

        /// <summary>
        /// 生成玩家但是还不朝向任何东西
        /// </summary>
        void GeneratePlayer()
        {
            // Walks every unlocked building and creates its units and decorations. Child ids
            // follow a pattern of buildingid * 10000 plus a band offset plus a count or level. For
            // example, building 1001 with 3 disciples yields disciple ids 10011003, 10011002 and
            // 10011001, created highest first.
            float maskR = 0;
            Dictionary<string, OperateBuildingItem> buildingData = ManagerBase<StrongholdManager>.instance.GetBuildingData();
            foreach (var item in buildingData)
            {
                Debuger.Log(this, item.Key, default(Color));
                if (item.Value.buildingUnlock)
                {
                    for (int i = item.Value.buildingDiZi; i > 0; i--)
                    {
                        int rankid = (item.Value.buildingid * 10000) + 1000 + i;
                        CreateDisciple(rankid);

                        Post_Config cfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(rankid);
                        if (cfg != null && !string.IsNullOrEmpty(cfg.decorateId))
                        {
                            string[] decorateIds = cfg.decorateId.Split(',');
                            for (int j = 0; j < decorateIds.Length; j++)
                            {
                                GameManager.instance.CreateDecoration(int.Parse(decorateIds[j]), rankid + "");
                            }
                        }
                    }

                    // The flag loop reads the 2000-band posts from the current level down to 1 and
                    // creates each post's decorations, tagged with that post id.
                    for (int i = item.Value.buildingLv; i > 0; i--)
                    {
                        int rankid = (item.Value.buildingid * 10000) + 2000 + i;
                        Post_Config cfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(rankid);
                        Debuger.Log(this, Color.green, "旗帜ID:{0}", rankid);
                        if (cfg != null && !string.IsNullOrEmpty(cfg.decorateId))
                        {
                            string[] decorateIds = cfg.decorateId.Split(',');
                            for (int j = 0; j < decorateIds.Length; j++)
                            {
                                GameManager.instance.CreateDecoration(int.Parse(decorateIds[j]), rankid + "");
                            }
                        }
                    }

                    // The carriage id uses the same 2000 band plus the truck level. Level 0
                    // creates no carriage.
                    int truckLv = item.Value.buildingTruck;
                    int truckID = (item.Value.buildingid * 10000) + 2000 + truckLv;
                    if (truckLv > 0)
                    {
                        CreateCarriage(truckID);
                    }


                    CreatStrongholdRadialFill(item.Value.buildingid);

                    Debug.Log("item.Value.buildingid: " + item.Value.buildingid);
                    ManagerBase<CirculationLoadingGreenBarManager>.instance.StartGameLockLoadingGreen_bar(item.Value.buildingid);

                    crtBldID = item.Value.buildingid;

                    // Each facility level becomes a post id in its own band. For example, building
                    // 1001 at level 2 gives post id 10014002. These single-argument calls resolve
                    // to the private CreateDecoration(int postid) overload, because C# prefers the
                    // overload that needs no default parameter.
                    int boatlv = item.Value.buildingLv;
                    int boatID = (crtBldID * 10000) + 4000 + boatlv;
                    CreateDecoration(boatID);

                    int buildingLuHuo = item.Value.buildingLuHuo;
                    int buildingLuHuoID = (crtBldID * 10000) + 6100 + buildingLuHuo;
                    CreateDecoration(buildingLuHuoID);

                    int buildingJiuGang = item.Value.buildingJiuGang;
                    int buildingJiuGangID = (crtBldID * 10000) + 7100 + buildingJiuGang;
                    CreateDecoration(buildingJiuGangID);

                    int buildingGuWu = item.Value.buildingGuWu;
                    int buildingGuWuID = (crtBldID * 10000) + 7200 + buildingGuWu;
                    CreateDecoration(buildingGuWuID);

                    int buildingLuoGu = item.Value.buildingLuoGu;
                    int buildingLuoGuID = (crtBldID * 10000) + 8100 + buildingLuoGu;
                    CreateDecoration(buildingLuoGuID);

                    int buildingWuQiJia = item.Value.buildingWuQiJia;
                    int buildingWuQiJiaID = (crtBldID * 10000) + 8200 + buildingWuQiJia;
                    CreateDecoration(buildingWuQiJiaID);

                    int buildingKuangShi = item.Value.buildingKuangShi;
                    int buildingKuangShiID = (crtBldID * 10000) + 9100 + buildingKuangShi;
                    CreateDecoration(buildingKuangShiID);

                    int buildingTieZhan = item.Value.buildingTieZhan;
                    int buildingTieZhanID = (crtBldID * 10000) + 9200 + buildingTieZhan;
                    CreateDecoration(buildingTieZhanID);

                    int buildingYunHuo = item.Value.buildingYunHuo;
                    int buildingYunHuoID = (crtBldID * 10000) + 3000 + buildingYunHuo;
                    CreateDecoration(buildingYunHuoID);

                    // Builds navigation after the disciples and carriage have registered with this
                    // stronghold's TransportAI. When no AI exists yet, _generateNav does nothing.
                    _generateNav(item.Value);

                    //累加maskR
                    Stronghold_Config scfg = ManagerBase<XmlManager>.instance.GetConfigData<Stronghold_Config>(item.Value.buildingid);
                    maskR += scfg.addMaskScale;

                    // MaskExpand creates the mask only while mapMask is null. The first of these
                    // calls builds it, and the later calls, including the one after the killer
                    // loop, only expand it to the current combat-power scale.
                    CreateMask();//创建迷雾
                }
            }

            // Each owned killer appears as a rank hero at its stronghold's entrance and starts
            // patrolling. Null entries are skipped.
            List<KillerDataItem> dataItems = KillerListController.instance.GetHaveKillerList();
            for (int i = 0; i < dataItems.Count; i++)
            {
                KillerDataItem item = dataItems[i];
                if (item == null)
                    continue;
                CreateRankDisciple(item.ID, item.buildingID).Patrol();
            }

            CreateMask();//创建迷雾
        }

        public void EnterFrame()
        {
        }

        /// <summary>
        /// Sizes the fog from the role's current combat power. The first BattleRange_Config whose
        /// IsThisRange returns a non-zero scale wins. When no range matches, the scale passed on is
        /// 0.
        /// </summary>
        public void CreateMask()
        {
            List<IConfig> rangeConfigs = ManagerBase<XmlManager>.instance.GetConfigList<BattleRange_Config>();
            long playerZl = ManagerBase<RoleManager>.instance.role.roleOperateData.ComputeRoleZhanLi();
            float scale = 0; 
            for (int i = 0; i < rangeConfigs.Count; i++)
            {
                scale = (rangeConfigs[i] as BattleRange_Config).IsThisRange(playerZl,rangeConfigs.Count);
                if(scale != 0)
                {
                    break;
                }
            }
            MaskExpand(scale);
        }

        /// <summary>
        /// Same range lookup as CreateMask, but with the power value from the change event. While
        /// the operate panel is open, the resize is stored in BackMainUICallback and ResetCamera
        /// runs it later; a newer change overwrites an older pending one.
        /// </summary>
        public void RefreshMask(int playerZl)
        {
            if(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIOperatePanel).isShow())
            {
                BackMainUICallback = () =>
                {
                    List<IConfig> rangeConfigs = ManagerBase<XmlManager>.instance.GetConfigList<BattleRange_Config>();
                    float scale = 0;
                    for(int i = 0;i<rangeConfigs.Count;i++)
                    {
                        scale = (rangeConfigs[i] as BattleRange_Config).IsThisRange(playerZl, rangeConfigs.Count);
                        if(scale!= 0)
                        {
                            break;
                        }
                    }
                    MaskExpand(scale);
                };
            }
            else
            {
                List<IConfig> rangeConfigs = ManagerBase<XmlManager>.instance.GetConfigList<BattleRange_Config>();
                float scale = 0;
                for (int i = 0; i < rangeConfigs.Count; i++)
                {
                    scale = (rangeConfigs[i] as BattleRange_Config).IsThisRange(playerZl, rangeConfigs.Count);
                    if (scale != 0)
                    {
                        break;
                    }
                }
                MaskExpand(scale);
            }
        }

        /// <summary>
        /// On the first call it builds the player mask at the position StrongholdManager returns
        /// for stronghold 1000, and CreateEnemyMask runs as the expansion callback. On later calls
        /// it expands the mask and re-evaluates which enemy masks to show.
        /// </summary>
        public void MaskExpand(float scale)
        {
            if (mapMask == null)
            {
                Vector2 pos = ManagerBase<StrongholdManager>.instance.GetStrongholdPosAndRes(1000);
                mapMask = EntityFactory.InstanceEntity<MapMask>(Enum_Entity.MapMask.ToString());
                mapMask.pos = pos;
                mapMask.type = 1;
                mapMask.order = 5;
                mapMask.Create();
                mapMask.Expand(scale, CreateEnemyMask);
                
                UpdateMaskValue(scale);
            }
            else
            {
                mapMask.Expand(scale);
                UpdateMaskValue(scale);
                ShowAndHideEnemyMask();
            }
        }

        void UpdateMaskValue(float scale)
        {
            // Publishes the squared scale divided by 6.25. For example, a scale of 2.5 gives 1 and
            // a scale of 5 gives 4.
            float value = (scale * scale) / 6.25f;
            ManagerBase<EventManager>.instance.DoEvent(Enum_eventID.EVENT_UPDATEPOWERVALUE, value);
        }

        /// <summary>
        /// Builds one enemy mask per Mask_Config. The radius is restored from the value that
        /// ExpansionEnemyMask saved in the role data; when that value is 0, the config's default
        /// enemyScale is used.
        /// </summary>
        void CreateEnemyMask()
        {
            enemyMaskMap = new Dictionary<int, MapMask>();

            List<IConfig> maskConfigs = ManagerBase<XmlManager>.instance.GetConfigList<Mask_Config>();
            for (int i = 0; i < maskConfigs.Count; i++)
            {
                Mask_Config cfg = (Mask_Config)maskConfigs[i];
                MapMask map = EntityFactory.InstanceEntity<MapMask>(Enum_Entity.MapMask.ToString());
                Vector2 pos = StringUtils.ParsePos(cfg.centerPos);
                map.pos = pos;
                map.type = 2;
                map.color = StringUtils.ParseColor(cfg.color);
                map.Create();
                enemyMaskMap.Add(cfg.ID, map);

                float targetR = ManagerBase<RoleManager>.instance.role.roleOperateData.GetExpansionEnemyMask(cfg.ID);

                if (targetR != 0.0f)
                {
                    map.Expand(targetR);
                }
                else
                {
                    map.Expand(cfg.enemyScale);
                }
            }
        }

        /// <summary>
        /// Grows one enemy mask and saves the new radius in the role data, so CreateEnemyMask
        /// restores it next session. Unknown ids are ignored.
        /// </summary>
        public void ExpansionEnemyMask(int id, float scale, TweenCallback callback = null)
        {
            if (enemyMaskMap.ContainsKey(id))
            {
                ManagerBase<RoleManager>.instance.role.roleOperateData.SetExpansionEnemyMask(id, scale);
                enemyMaskMap[id].Expand(scale, callback);
            }
        }

        /// <summary>
        /// The mask radius can only be read after the mask's assets have downloaded. Until then,
        /// the show/hide pass is queued on DownLoadDoneAction.
        /// </summary>
        void ShowAndHideEnemyMask()
        {
            if (mapMask == null)
            {
                return;
            }

            if (mapMask.isDownLoadDone)
            {
                ShowAndHideEnemyMaskAction();
            }
            else
            {
                mapMask.DownLoadDoneAction += ShowAndHideEnemyMaskAction;
            }
        }

        /// <summary>
        /// For each enemy mask, it checks the strongholds listed in the config. If none of them is
        /// locked, the mask is released; ids missing from the building data are ignored. Otherwise
        /// the mask is shown relative to the player mask's current radius and position.
        /// </summary>
        void ShowAndHideEnemyMaskAction()
        {
            float r = mapMask.GetMaskR();
            Dictionary<string, OperateBuildingItem> buildingData = ManagerBase<StrongholdManager>.instance.GetBuildingData();

            if (enemyMaskMap == null)
                return;
            foreach (var map in enemyMaskMap)
            {
                string[] ids = ManagerBase<XmlManager>.instance.GetConfigData<Mask_Config>(map.Key).Strongholds.Split(',');
                bool noneLocked = true;
                for (int i = 0; i < ids.Length; i++)
                {
                    if (buildingData.ContainsKey(ids[i]) && !buildingData[ids[i]].buildingUnlock)
                    {
                        noneLocked = false;
                        break;
                    }
                }
                if (noneLocked)
                {
                    map.Value.ReleaseInFactory();
                    continue;
                }
                map.Value.ShowEnemyMask(r, mapMask.transform.position);
            }
        }

        /// <summary>
        /// Returns false before the player mask exists. OnTouchObject therefore ignores every
        /// stronghold and decoration touch until then.
        /// </summary>
        public bool isClickMask(Vector2 pos)
        {
            if (mapMask == null)
            {
                return false;
            }
            return mapMask.isClick(pos);
        }

        /// <summary>
        /// Parses the stronghold's enemy string. Entries are split on ';', and the element after
        /// the last separator is skipped. Each entry has one character trimmed from each end and
        /// holds "attributeId,x,y". For example, "[5,1.5,2]" spawns attribute 5 at (1.5, 2).
        /// Malformed numbers throw.
        /// </summary>
        public void CreateEnemy(int strongID)
        {
            string[] enemys = ManagerBase<XmlManager>.instance.GetConfigData<Stronghold_Config>(strongID).enemy.Split(';');
            for (int i = 0; i < enemys.Length - 1; i++)
            {
                string enemy = enemys[i];
                enemy = enemy.Substring(1);
                enemy = enemy.Substring(0, enemy.Length - 1);
                float _x = float.Parse(enemy.Split(',')[1]);
                float _y = float.Parse(enemy.Split(',')[2]);
                Vector2 pos = new Vector2(_x, _y);

                DiscipleController dc = EntityFactory.InstanceEntity<DiscipleController>(Enum_Entity.DISCIPLE.ToString());
                dc.strongID = strongID;
                dc.attID = int.Parse(enemy.Split(',')[0]);
                dc.isEnemy = true;
                dc.anim = Enum_anim.Stand.ToString();
                dc.Create(Enum_CCType.man, pos, ManagerBase<XmlManager>.instance.GetConfigData<Attribute_Config>(dc.attID));
                dc.speed = 3f;

                _gameDynamicPlayer.Add(dc);
                AddEnemyController(strongID, dc);
            }
        }

        /// <summary>
        /// 根据传入的字符串创建敌人
        /// </summary>
        /// <param name="enemyStr"></param>
        /// <param name="strongID"></param>
        public void CreateEnemy(string enemyStr, int strongID)
        {
            if (string.IsNullOrEmpty(enemyStr))
                return;
            string[] enemys = enemyStr.Split(';');
            for (int i = 0; i < enemys.Length - 1; i++)
            {
                string enemy = enemys[i];
                enemy = enemy.Substring(1);
                enemy = enemy.Substring(0, enemy.Length - 1);
                float _x = float.Parse(enemy.Split(',')[1]);
                float _y = float.Parse(enemy.Split(',')[2]);
                Vector2 pos = new Vector2(_x, _y);

                DiscipleController dc = EntityFactory.InstanceEntity<DiscipleController>(Enum_Entity.DISCIPLE.ToString());
                dc.strongID = strongID;
                dc.attID = int.Parse(enemy.Split(',')[0]);
                dc.isEnemy = true;
                dc.anim = Enum_anim.Stand.ToString();
                dc.Create(Enum_CCType.man, pos, ManagerBase<XmlManager>.instance.GetConfigData<Attribute_Config>(dc.attID));
                dc.speed = 3f;
                _gameDynamicPlayer.Add(dc);
                AddEnemyController(strongID, dc);
            }
        }
        public void SetStrongholdRadialFill(int id, int value)
        {
            if (_strongholdRadialFillControllers.ContainsKey(id))
            {
                _strongholdRadialFillControllers[id].SetValue(value);
            }
        }

        public void SetStrongholdRadialFillWithTime(int id, float timer, Action callback = null)
        {
            if (_strongholdRadialFillControllers.ContainsKey(id))
            {
                _strongholdRadialFillControllers[id].SetValueWithTime(timer, callback);
            }
        }

        /// <summary>
        /// Starts the fill right away and returns a loop that, on each tick, calls refreshTimer and
        /// restarts the fill using timerLoop.time. The lambda reads timerLoop after the assignment
        /// has completed. When the id has no fill controller, it returns null and starts nothing.
        /// </summary>
        public TimerLoop SetStrongholdRadialFillWithTimerLoop(int id, float timer, Action refreshTimer, Action callback = null)
        {
            Debug.Log("========>id:" + id);
            TimerLoop timerLoop = null;
            if (_strongholdRadialFillControllers.ContainsKey(id))
            {
                timerLoop = ManagerBase<TimerManager>.instance.AddTimerLoop(timer, () =>
                {
                    refreshTimer();
                    Debug.Log("refreshTimer------->" + refreshTimer);
                    _strongholdRadialFillControllers[id].SetValueWithTime(timerLoop.time, callback);
                    return false;
                });
                _strongholdRadialFillControllers[id].SetValueWithTime(timer, callback);
            }
            return timerLoop;
        }

        /// <summary>
        /// Creates a fill widget at the stronghold's position, except for type 1 strongholds.
        /// Dictionary.Add throws if the id already has a widget.
        /// </summary>
        public void CreatStrongholdRadialFill(int id)
        {
            if (ManagerBase<StrongholdManager>.instance.GetStrongholdType(id) == 1)
                return;
            StrongholdRadialFillController rfc = EntityFactory.InstanceEntity<StrongholdRadialFillController>(Enum_Entity.StrongholdRadialFill.ToString());
            rfc.pos = ManagerBase<StrongholdManager>.instance.GetStrongholdPosAndRes(id);
            rfc.Create();
            _strongholdRadialFillControllers.Add(id, rfc);
        }

        /// <summary>
        /// Creates a disciple from its post config. A parsed position of (0, 0) means no
        /// coordinate, and the method returns null. The disciple joins its stronghold's
        /// TransportAI, its decorations are tagged with the disciple id, and navigation is rebuilt
        /// for that stronghold.
        /// </summary>
        public DiscipleController CreateDisciple(int nextdiziID)
        {
            Debuger.Log(this, nextdiziID, Color.green);
            Post_Config nextdizicfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nextdiziID);
            Vector2 pos = StringUtils.ParsePos(nextdizicfg.nameCoordinate);
            if (pos == Vector2.zero)
            {
                return null;
            }
            DiscipleController nextcc = EntityFactory.InstanceEntity<DiscipleController>(Enum_Entity.DISCIPLE.ToString());
            nextcc.discipleID = nextdiziID;
            nextcc.strongID = nextdizicfg.buildingId;
            nextcc.attID = nextdizicfg.attrId;
            nextcc.anim = nextdizicfg.action;
            nextcc.Create(Enum_CCType.man, pos, ManagerBase<XmlManager>.instance.GetConfigData<Attribute_Config>(nextdizicfg.attrId), nextdizicfg);
            nextcc.runSpeed = nextdizicfg.speed;
            _gameDynamicPlayer.Add(nextcc);
            AddDiscipleController(nextdiziID, nextcc);
            if (!string.IsNullOrEmpty(nextdizicfg.decorateId))
            {
                string[] decorateIds = nextdizicfg.decorateId.Split(',');
                for (int i = 0; i < decorateIds.Length; i++)
                {
                    CreateDecoration(int.Parse(decorateIds[i]), nextdiziID + "");
                }
            }

            if (!isCreate) //在建立的时候调用特效会有bug
            {
                ManagerBase<EffectManager>.instance.PlayEffect("effect_lvUp", pos);
            }

            int strongholdid = ManagerBase<StrongholdManager>.instance.DiscipleIDToStrongholdID(nextdiziID);
            GenerateNav(strongholdid);

            return nextcc;
        }

        /// <summary>
        /// Creates a rank hero. A non-zero strongholdid places it at that stronghold's entrance;
        /// otherwise it goes to the rank config's bornPos, or (0, 0) if both are missing. Only the
        /// first controller for an id is stored in _rankHeroControllers, but the created controller
        /// is always returned.
        /// </summary>
        public DiscipleController CreateRankDisciple(int id, int strongholdid = 0)
        {
            DiscipleController dc = EntityFactory.InstanceEntity<DiscipleController>(Enum_Entity.RankDisciple.ToString());
            dc.discipleID = id;
            Vector2 pos = new Vector2();
            RankList_Config rankListCfg = ManagerBase<XmlManager>.instance.GetConfigData<RankList_Config>(id);
            if (strongholdid != 0)
            {
                Stronghold_Config strongholdcfg = ManagerBase<XmlManager>.instance.GetConfigData<Stronghold_Config>(strongholdid);
                if (strongholdcfg != null)
                {
                    pos = StringUtils.ParsePos(strongholdcfg.entrancePos);
                }
            }
            else if (rankListCfg != null)
            {
                pos = StringUtils.ParsePos(rankListCfg.bornPos);
            }
            dc.Create(Enum_CCType.hero, pos, null, null, rankListCfg);
            if (!isCreate)
            {
                ManagerBase<EffectManager>.instance.PlayEffect("effect_lvUp", dc.pos);
            }

            if (!_rankHeroControllers.ContainsKey(id))
                _rankHeroControllers.Add(id, dc);

            return dc;
        }

        /// <summary>
        /// Sends the stored rank hero for rankid towards stronghold id. Rank ids with no stored
        /// hero are ignored.
        /// </summary>
        public void RankDisciple(int id, int rankid)
        {
            if (_rankHeroControllers.ContainsKey(rankid))
            {
                _rankHeroControllers[rankid].GotoStronghold(id);
            }
        }

        public void RankDiscipleGoBack(int id, int rankid)
        {
            if (_rankHeroControllers.ContainsKey(rankid))
            {
                _rankHeroControllers[rankid].GotoStartPoint(id);
            }
        }

        /// <summary>
        /// Like CreateDisciple, but for the stronghold's carriage. A stronghold's TransportAI holds
        /// one carriage, so a new carriage replaces the previous reference rather than adding to
        /// it.
        /// </summary>
        public void CreateCarriage(int nexttruckID)
        {
            Debuger.Log(this, nexttruckID, Color.green);
            Post_Config nexttruckcfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nexttruckID);
            Vector2 pos = StringUtils.ParsePos(nexttruckcfg.nameCoordinate);
            if (pos == Vector2.zero)
            {
                return;
            }
            CarriageController nextcc = EntityFactory.InstanceEntity<CarriageController>(Enum_Entity.CARRIAGE.ToString());
            nextcc.carriageID = nexttruckID;
            nextcc.level = nexttruckcfg.level;
            nextcc.Create(Enum_CCType.biaoche, pos, null, nexttruckcfg);
            nextcc.anim = nexttruckcfg.action;
            nextcc.speed = nexttruckcfg.speed;
            _gameDynamicPlayer.Add(nextcc);
            AddCarriageController(nexttruckID, nextcc);
            if (!string.IsNullOrEmpty(nexttruckcfg.decorateId))
            {
                string[] decorateIds = nexttruckcfg.decorateId.Split(',');
                for (int i = 0; i < decorateIds.Length; i++)
                {
                    CreateDecoration(int.Parse(decorateIds[i]), nexttruckID + "");
                }
            }
            if (!isCreate)
            {
                ManagerBase<EffectManager>.instance.PlayEffect("effect_lvUp", pos);
            }

            int strongholdid = ManagerBase<StrongholdManager>.instance.CarriageIDToStrongholdID(nexttruckID);
            GenerateNav(strongholdid);
        }

        /// <summary>
        /// Indexes _transportAis directly, so the post's building must already have a TransportAI;
        /// otherwise this throws. The existing carriage keeps its object and only switches its
        /// model to the new level.
        /// </summary>
        public void ChangeCarriage(int nexttruckID)
        {

            Post_Config nextcfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nexttruckID);
            CarriageController nextcc = _transportAis[nextcfg.buildingId].CarriageController;
            if (nextcc != null)
            {
                nextcc.level = nextcfg.level;
                nextcc.ChangeModel();
            }
        }

        public void ChangeCarriage(Post_Config nexttruckcfg, CarriageController cc)
        {
            if (cc != null)
            {
                cc.level = nexttruckcfg.level;
                cc.ChangeModel();
            }
        }

        /// <summary>
        /// Raises the building's level in the shared building data through AddLv before reading the
        /// art. The new sprite therefore uses the next level's resource, and it replaces the old
        /// one under the same key.
        /// </summary>
        public void UpStronghold(int id)
        {
            if (_strongholds.ContainsKey(id + "") && _strongholds[id + ""] != null)
            {
                UnityEngine.Object.Destroy(_strongholds[id + ""].gameObject);
            }
            Dictionary<string, OperateBuildingItem> buildingData = ManagerBase<StrongholdManager>.instance.GetBuildingData();
            if (buildingData.ContainsKey(id + ""))
            {
                OperateBuildingItem item = buildingData[id + ""];
                item.AddLv();
                string pathKey;
                Vector2 pos = ManagerBase<StrongholdManager>.instance.GetStrongholdPosAndResLV(item.buildingid, item.buildingLv, out pathKey);
                SpriteRenderer spriteRenderer = GameObjectUtils.CreateSprite(id + "", pos, pathKey);
                spriteRenderer.gameObject.layer = 9;
                float y = ManagerBase<StrongholdManager>.instance.GetStrongholdYAxisOffset(item.buildingid, item.buildingLv);
                GameObjectUtils.RefreshPos(spriteRenderer.transform, y, spriteRenderer);
                if (spriteRenderer.name == "1012")
                {
                    spriteRenderer.sortingOrder = 0;
                }
                _strongholds[id + ""] = spriteRenderer;
                ManagerBase<EffectManager>.instance.PlayEffect("effect_ConfettiBlastRed", pos);
            }
        }

        /// <summary>
        /// 更新传奇寨子的显示
        /// </summary>
        /// <param name="legendStrongholdId">传奇寨子ID</param>
        /// <param name="strongholdId">寨子ID</param>
        public void UpLegendStronghold(int legendStrongholdId, int strongholdId)
        {
            // The normal sprite and any earlier legend sprite are destroyed before the config
            // check. An unknown legend id therefore leaves the stronghold without a sprite.
            if (_strongholds.ContainsKey(strongholdId + ""))
            {
                if (_strongholds[strongholdId + ""] != null)
                {
                    UnityEngine.Object.Destroy(_strongholds[strongholdId + ""].gameObject);
                }
            }
            if (_legendstrongholds.ContainsKey(strongholdId))
            {
                if (_legendstrongholds[strongholdId] != null)
                {
                    UnityEngine.Object.Destroy(_legendstrongholds[strongholdId].gameObject);
                }
            }
            LegendBuilding_Config legendBuildCfg = ManagerBase<XmlManager>.instance.GetConfigData<LegendBuilding_Config>(legendStrongholdId);
            if (legendBuildCfg == null)
                return;
            Stronghold_Config starcfg = ManagerBase<XmlManager>.instance.GetConfigData<Stronghold_Config>(strongholdId);
            Vector2 star_pos = StringUtils.ParsePos(starcfg.nameCoordinate);
            // The legend sprite sits at the stronghold's nameCoordinate, raised by the config's
            // yAxisOffset. Its depth helper takes the config's xAxisOffset as floor height.
            Vector2 pos = new Vector2(star_pos.x, star_pos.y + legendBuildCfg.yAxisOffset);
            SpriteRenderer spriteRenderer = GameObjectUtils.CreateSprite(strongholdId + "", pos, legendBuildCfg.sceneTex);
            spriteRenderer.gameObject.layer = 9;
            GameDynamicDepth dynamicDepth = spriteRenderer.gameObject.AddComponent<GameDynamicDepth>();
            dynamicDepth.m_floorHeight = legendBuildCfg.xAxisOffset;
            dynamicDepth.RefreshPos();
            ManagerBase<EffectManager>.instance.PlayEffect("effect_ConfettiBlastRed", pos);

            if (_legendstrongholds.ContainsKey(strongholdId))
            {
                _legendstrongholds[strongholdId] = spriteRenderer;
            }
            else
            {
                _legendstrongholds.Add(strongholdId, spriteRenderer);
            }
        }

        /// <summary>
        /// Previews the next carriage level. It clears the previous previews first. If the building
        /// already has a carriage, the camera only focuses on it. Otherwise it focuses on the post
        /// position and spawns a translucent carriage and decorations, which CheckAlphaOthers
        /// releases later.
        /// </summary>
        public void ShowBiaocheNearBuild(int nexttruckID)
        {
            CheckAlphaOthers();
            Debuger.Log(this, nexttruckID, Color.green);
            Post_Config nexttruckcfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nexttruckID);

            if (_transportAis.ContainsKey(nexttruckcfg.buildingId))
            {
                CarriageController controller = _transportAis[nexttruckcfg.buildingId].CarriageController;
                if (controller != null)
                {
                    LookAtPos(controller.transform);
                    return;
                }
            }

            Vector2 pos = StringUtils.ParsePos(nexttruckcfg.nameCoordinate);
            if (pos == Vector2.zero)
            {
                return;
            }
            LookAtPos(pos);

            CarriageController nextcc = EntityFactory.InstanceEntity<CarriageController>(Enum_Entity.ALPHADCARRIAGE.ToString());
            nextcc.isAlphaPrefab = true;
            nextcc.anim = nexttruckcfg.action;
            nextcc.Create(Enum_CCType.biaoche, pos, null, nexttruckcfg);
            _gameDynamicPlayer.Add(nextcc);

            if (!string.IsNullOrEmpty(nexttruckcfg.decorateId))
            {
                string[] decorateIds = nexttruckcfg.decorateId.Split(',');
                for (int i = 0; i < decorateIds.Length; i++)
                {
                    CreateAlphaDecoration(int.Parse(decorateIds[i]));
                }
            }
        }

        /// <summary>
        /// Previews the next disciple as a half-transparent copy with its decorations, after
        /// clearing earlier previews. Posts without a coordinate show nothing.
        /// </summary>
        public void ShowPlayerNearBuild(int nextdiziID)
        {
            CheckAlphaOthers();
            Debuger.Log(this, nextdiziID, Color.green);
            Post_Config nextdizicfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nextdiziID);
            Vector2 pos = StringUtils.ParsePos(nextdizicfg.nameCoordinate);
            if (pos == Vector2.zero)
            {
                return;
            }
            DiscipleController nextcc = EntityFactory.InstanceEntity<DiscipleController>(Enum_Entity.ALPHADISCIPLE.ToString());
            nextcc.discipleID = nextdiziID;
            nextcc.isAlphaPrefab = true;
            nextcc.anim = nextdizicfg.action;
            nextcc.Create(Enum_CCType.man, pos, ManagerBase<XmlManager>.instance.GetConfigData<Attribute_Config>(nextdizicfg.attrId), nextdizicfg);
            nextcc.alpha = 0.5f;
            _gameDynamicPlayer.Add(nextcc);
            if (!string.IsNullOrEmpty(nextdizicfg.decorateId))
            {
                string[] decorateIds = nextdizicfg.decorateId.Split(',');
                for (int i = 0; i < decorateIds.Length; i++)
                {
                    CreateAlphaDecoration(int.Parse(decorateIds[i]));
                }
            }
        }

        /// <summary>
        /// Preview decorations use the ALPHADECRATION entity name, so CheckAlphaOthers can release
        /// them all in one call.
        /// </summary>
        public void CreateAlphaDecoration(int decorationID)
        {

            Decorate_Config decorateCfg = ManagerBase<XmlManager>.instance.GetConfigData<Decorate_Config>(decorationID);
            if (decorateCfg == null)
            {
                Debuger.Log(this, Color.red, "找不到装饰物config:{0}", decorationID);
                return;
            }

            DecorationController dc = EntityFactory.InstanceEntity<DecorationController>(Enum_Entity.ALPHADECRATION.ToString());
            Vector2 pos = StringUtils.ParsePos(decorateCfg.coordinate);
            dc.Create(decorateCfg.img, pos);
            dc.alpha = 0.5f;
        }

        /// <summary>
        /// Decorations for a facility post. A post below level 1 shows the decorations of the next
        /// post id, postid + 1. Otherwise the entities tagged with the previous post id are
        /// released first. For example, post 10014003 releases the tag "10014002" and then creates
        /// its own, tagged "10014003". A decorateId of "0" means none.
        /// </summary>
        void CreateDecoration(int postid)
        {
            if (postid == 0)
            {
                return;
            }

            Post_Config postCfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(postid);
            if (postCfg != null)
            {
                if (postCfg.level < 1)
                {
                    // Both this config and its decorateId are used without a null check, so post
                    // postid + 1 must exist.
                    postCfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(postid + 1);
                    if (!postCfg.decorateId.Equals("0"))
                    {
                        string[] _decorateIds = postCfg.decorateId.Split(',');
                        for (int i = 0; i < _decorateIds.Length; i++)
                        {
                            GameManager.instance.CreateDecoration(int.Parse(_decorateIds[i]), postCfg.ID + "");
                        }
                    }
                }
                else if (!postCfg.decorateId.Equals("0"))
                {
                    EntityFactory.ReleaseEntity((postid - 1) + "");
                    string[] _decorateIds = postCfg.decorateId.Split(',');
                    for (int i = 0; i < _decorateIds.Length; i++)
                    {
                        GameManager.instance.CreateDecoration(int.Parse(_decorateIds[i]), postCfg.ID + "");
                    }
                }
            }
        }

        /// <summary>
        /// Scans every Post_Config for level-1 posts whose buildingId equals the argument and that
        /// have decorations. It releases the entities tagged with the argument minus one, then
        /// creates each post's decorations tagged with that post's ID.
        /// </summary>
        public void CreateInitDecoration(int postid)
        {

            List<IConfig> postList = ManagerBase<XmlManager>.instance.GetConfigList<Post_Config>();
            for (int i = 0; i < postList.Count; i++)
            {
                Post_Config postCfg = postList[i] as Post_Config;
                if (postCfg.buildingId == postid && postCfg.level == 1 && !postCfg.decorateId.Equals("0"))
                {
                    EntityFactory.ReleaseEntity((postid - 1) + "");
                    string[] _decorateIds = postCfg.decorateId.Split(',');
                    for (int j = 0; j < _decorateIds.Length; j++)
                    {
                        GameManager.instance.CreateDecoration(int.Parse(_decorateIds[j]), postCfg.ID + "");
                    }
                }
            }
        }

        /// <summary>
        /// Picks the entity source. Type 1 decorations become clickable spine objects with their
        /// MapClick config. Untagged ones use the shared DECRATION name. Tagged ones are created
        /// under the tag itself, so EntityFactory.ReleaseEntity(tag) removes them as a group.
        /// </summary>
        public void CreateDecoration(int decorationID, string tag = "")
        {
            Decorate_Config decorateCfg = ManagerBase<XmlManager>.instance.GetConfigData<Decorate_Config>(decorationID);
            if (decorateCfg == null)
            {
                Debuger.Log(this, Color.red, "找不到装饰物config:{0}", decorationID);
                return;
            }

            DecorationController dc;
            if (decorateCfg.type == 1)
            {
                dc = EntityFactory.InstanceEntity<DecorationController>(Enum_Entity.DYNAMICDECRATION.ToString());
                MapClick_Config mapClickCfg = ManagerBase<XmlManager>.instance.GetConfigData<MapClick_Config>(decorateCfg.clickId);
                dc.cfg = mapClickCfg;
            }
            else if (string.IsNullOrEmpty(tag))
            {
                dc = EntityFactory.InstanceEntity<DecorationController>(Enum_Entity.DECRATION.ToString());
            }
            else
            {
                dc = EntityFactory.InstanceEntity<DecorationController>(tag);
            }

            Vector2 pos = StringUtils.ParsePos(decorateCfg.coordinate);
            Quaternion trf_Quaternion = StringUtils.ParseRot(decorateCfg.rotation);
            if (decorateCfg.type == 1)
            {
                // The key joins the image name and decoration id; for example, image "flag" with
                // id 12 gives "flag12". An existing key ends the call before the spine is created.
                string key = string.Format("{0}{1}", decorateCfg.img, decorationID);
                if (MapClickDecorationDict.ContainsKey(key))
                    return;
                dc.CreateSpine(decorateCfg.img, pos, trf_Quaternion, key);
                MapClickDecorationDict.Add(key, dc);
            }
            else
            {
                dc.Create(decorateCfg.img, pos, trf_Quaternion);
            }
            if (!isCreate)
            {
                ManagerBase<EffectManager>.instance.PlayEffect("effect_lvUp", pos);
            }
        }

        /// <summary>
        /// Releases every preview entity from ShowPlayerNearBuild, ShowBiaocheNearBuild and
        /// CreateAlphaDecoration, and drops the camera's target.
        /// </summary>
        public void CheckAlphaOthers()
        {
            GameCamera.ClearLookAt();
            EntityFactory.ReleaseEntity(Enum_Entity.ALPHADISCIPLE.ToString());
            EntityFactory.ReleaseEntity(Enum_Entity.ALPHADCARRIAGE.ToString());
            EntityFactory.ReleaseEntity(Enum_Entity.ALPHADECRATION.ToString());
        }

        /// <summary>
        /// The three Add*Controller helpers create a stronghold's TransportAI the first time a unit
        /// registers for it. Enemies are keyed by the given stronghold id. Disciples and carriages
        /// map their own ids to a stronghold through StrongholdManager.
        /// </summary>
        void AddEnemyController(int strongID, DiscipleController controller)
        {
            if (_transportAis.ContainsKey(strongID))
            {
                _transportAis[strongID].EnemyControllers.Add(controller);
            }
            else
            {
                TransportAI _ai = EntityFactory.InstanceEntity<TransportAI>(Enum_Entity.AI.ToString());
                _ai.EnemyControllers.Add(controller);
                _transportAis.Add(strongID, _ai);
            }
        }

        void AddDiscipleController(int id, DiscipleController controller)
        {
            int strongID = ManagerBase<StrongholdManager>.instance.DiscipleIDToStrongholdID(id);
            if (_transportAis.ContainsKey(strongID))
            {
                _transportAis[strongID].DiscipleControllers.Add(controller);
            }
            else
            {
                TransportAI _ai = EntityFactory.InstanceEntity<TransportAI>(Enum_Entity.AI.ToString());
                _ai.DiscipleControllers.Add(controller);
                _transportAis.Add(strongID, _ai);
            }
        }

        void AddCarriageController(int id, CarriageController controller)
        {
            int strongID = ManagerBase<StrongholdManager>.instance.CarriageIDToStrongholdID(id);
            if (_transportAis.ContainsKey(strongID))
            {
                _transportAis[strongID].CarriageController = controller;
            }
            else
            {
                TransportAI _ai = EntityFactory.InstanceEntity<TransportAI>(Enum_Entity.AI.ToString());
                _ai.CarriageController = controller;
                _transportAis.Add(strongID, _ai);
            }
        }

        /// <summary>
        /// Takes an int id, converts it to the string key of the building data and rebuilds that
        /// stronghold's navigation. Ids missing from the building data are ignored.
        /// </summary>
        public void GenerateNav(int id)
        {
            Dictionary<string, OperateBuildingItem> buildingData = ManagerBase<StrongholdManager>.instance.GetBuildingData();
            if (buildingData.ContainsKey(id + ""))
            {
                OperateBuildingItem item = buildingData[id + ""];
                _generateNav(item);
            }
        }

        void _generateNav(OperateBuildingItem stronghold)
        {
            if (_transportAis.ContainsKey(stronghold.buildingid))
            {
                _transportAis[stronghold.buildingid].Create(stronghold);
            }
        }

        public void RefreshGenerateNav()
        {
            foreach (var item in _transportAis)
            {
                item.Value.Refresh();
            }
        }

        public bool GetStrongholdNavState(int id)
        {
            if (_transportAis.ContainsKey(id))
            {
                return _transportAis[id].IsFreighting;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the TransportAI's own disciple list, not a copy, or null when the stronghold has
        /// no AI.
        /// </summary>
        public List<DiscipleController> GetStrongholdNDC(int id)
        {
            if (_transportAis.ContainsKey(id))
            {
                return _transportAis[id].DiscipleControllers;
            }
            else
            {
                return null;
            }
        }

        /// <summary> 暂定某个建筑的物码牌运物 </summary>
        /// <param name="id">建筑ID</param>
        public void PauseAction(int id)
        {
            Debuger.Log(this, Color.white, "停止动作:{0}", id);
            if (_transportAis.ContainsKey(id))
            {
                _transportAis[id].StopAction();
            }
        }

        /// <summary> 继续走暂停的建筑的物码牌运物 </summary>
        /// <param name="id">建筑ID</param>
        public void ContinueAction(int id)
        {
            Debuger.Log(this, Color.white, "继续动作:{0}", id);
            if (_transportAis.ContainsKey(id))
            {
                _transportAis[id].ContinueAction();
            }
        }

        /// <summary>
        /// Releases every factory entity and removes the combat-power subscription made in
        /// CreateGame.
        /// </summary>
        public void ReleaseGame()
        {
            EntityFactory.Release();
            ManagerBase<RoleManager>.instance.role.roleOperateData.OnZhanLiChanged -= RefreshMask;
        }

        /// <summary>
        /// A coroutine that checks once per second. It stops when the fight ends or when the
        /// counter reaches battleProtectTime; for example, a value of 60 ends it after about 60
        /// seconds. If the fight is still running then, every fighting disciple and rank hero gets
        /// hp 0.
        /// </summary>
        public IEnumerator OneMinuteProtect()
        {
            int timer = 0;
            bool keepWaiting = true;
            while (keepWaiting)
            {
                yield return new WaitForSeconds(1.0f);
                if (!GameData.isFire || (++timer) >= GameRoot.uiroot.battleProtectTime)
                {
                    keepWaiting = false;
                }
            }

            ManagerBase<CoroutineManager>.instance.StopCor(Enum_Coroutine.OneMinuteProtect.ToString());

            if (GameData.isFire)
            {
                Debug.Log("战斗保护开启:战斗失败,本方参战人员hp都设置成0");
                foreach (var item in ManagerBase<GameManager>.instance._transportAis)
                {
                    for (int i = 0, length = item.Value.DiscipleControllers.Count; i < length; i++)
                    {
                        if(item.Value.DiscipleControllers[i].m_FSM.enum_FightOrWork == Enum_FightOrWork.fight)
                        item.Value.DiscipleControllers[i].m_FSM.hp = 0;
                    }
                }

                foreach (var item in ManagerBase<GameManager>.instance._rankHeroControllers)
                {
                    if(item.Value.m_FSM.enum_FightOrWork == Enum_FightOrWork.fight)
                        item.Value.m_FSM.hp = 0; 
                }
            }
        }

        #region  操作建筑
        /// <summary>
        /// A deferred mask resize set by RefreshMask while the operate panel is open. ResetCamera
        /// runs it after a short delay and then clears it.
        /// </summary>
        Action BackMainUICallback;

        #endregion

        /// <summary>
        /// A name label waiting to be placed. It holds the anchor position and the text until
        /// ItemStrongholdName replaces it with a value that holds only the instantiated label's
        /// Transform.
        /// </summary>
        struct StrongholdItem
        {
            public Vector2 pos;
            public string name;
            public Transform tf;
        }
        /// <summary>
        /// Rebuilt by each GenerateStronghold call. It holds one entry per building-data entry, in
        /// the same iteration order.
        /// </summary>
        List<StrongholdItem> _strongholdItems;
        ItemLegend _itemLegend;
        UIOperatePanelCtrl _ctrl;
    }
}
