/*
 * Runs a map-editor panel. When the UI object is created, it attaches the UIEditorPanel view, sets
 * sorting orders and drag bounds, spawns a disciple and loads its Spine asset. After that, Update
 * and the drag callbacks branch on the current editor mode. In none mode, drags pan the map
 * container and the scroll wheel rescales it, with CheckWorldRange and DragRangeLimit keeping the
 * container inside bounds that shrink or grow with the scale. In draw mode, held mouse buttons
 * mark the grid cell under the cursor as blocked or open, and export writes those blocking values
 * back into a tab-separated config text file. GetNeighbors and GetHeuristic give the four-way grid
 * steps and Manhattan distance used for path search.
 */
using System;
using UnityEngine;

using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Video;
using DG.Tweening;

namespace HotFix_Project {
    /// <summary>
    /// OnCreat needs go to exist before it runs, because it adds the UIEditorPanel component to it.
    /// </summary>
    public class UIEditorPanelCtrl : CtrlBase {
        private UIEditorPanel panel;               //UI引用

        /// <summary>
        /// Update and OnDrag branch on these modes. CamMove2SelectHero sets camMove only while it
        /// repositions the map, then restores none.
        /// </summary>
        public enum Enum_editorMode {
            none,
            camMove,
            draw,
            building,
            aStar,
        }
        /// <summary>
        /// InitLogic calls ChangeEditorMode(none). Because that matches the current value, the
        /// toggle leaves it at none, so the panel opens with every mode button dimmed.
        /// </summary>
        Enum_editorMode enum_editorMode = Enum_editorMode.none;

        //格子参数
        public static int cellNumberX = 0; //格子行数
        /// <summary>
        /// These statics are shared. GetGridMap uses cellNumberX for the range check on both axes,
        /// while DownSpineBack draws random x and y below cellNumberX and cellNumberY.
        /// </summary>
        public static int cellNumberY = 0; //格子列数
        /// <summary>
        /// GetGridMap divides by cellWidth to get both cell indices, and uses cellHeight only to
        /// place the y origin.
        /// </summary>
        public static int cellWidth = 0; //每个格子的宽度
        public static int cellHeight = 0; //每个格子的高度

        /// <summary>
        /// Cells are keyed first by x and then by y, matching GetGridMap's dict_gridMap[x][y]. In
        /// each cell's blockingNum, draw mode writes 1 for blocked and 0 for open, and
        /// DownSpineBack accepts only 0.
        /// </summary>
        Dictionary<int, Dictionary<int, GridMap>> dict_gridMap;
        MapEditor_Config mapEditor_Config; //地图配置

        /// <summary>
        /// DownSpineBack creates this list when it first runs. On a right-button release, aStar
        /// mode starts one search coroutine per entry.
        /// </summary>
        List<CharacterController> listPlayer;

        //坐标点的宽度
        float gridWidth;
        /// <summary>
        /// CheckWorldRange multiplies these by the section counts and nowScale to get the map's
        /// full extent.
        /// </summary>
        float gridHeight;

        //地图行数，列数
        int horizontalCount;
        int verticalCount;

        private Vector3 offset = Vector3.zero;      //物体初始化时的偏移位置，防止鼠标拖动时的跳变
        private RectTransform rt;                   //拖动bar的Trs
        private Vector3 pos = Vector3.zero;         //拖动bar重置位置值
        /// <summary>
        /// CheckWorldRange recomputes these whenever the scale changes. DragRangeLimit and
        /// CamMove2SelectHero clamp the container position to them.
        /// </summary>
        public float minWidth;          //x轴左侧边界
        public float maxWidth;          //x轴右侧边界
        private float minHeight;        //y轴下侧边界
        private float maxHeight;        //y轴上侧边界
        /// <summary>
        /// These hold the clamped position while DragRangeLimit runs.
        /// </summary>
        private float rangeX;           //x拖拽距离
        private float rangeY;           //y拖拽距离
        /// <summary>
        /// SetScaleMap divides nowScale by oldScale to get the factor for rescaling the container
        /// position. InitLogic must set oldScale first, so the first division isn't by zero.
        /// </summary>
        private float oldScale;
        private float nowScale;
        /// <summary>
        /// This holds the scroll-wheel delta read in none mode.
        /// </summary>
        private float offsetMouse;
        Ray ray;//射线
        RaycastHit hit;//射线碰撞信息
        /// <summary>
        /// In draw mode these keep a button held across frames, from its down event until its up
        /// event.
        /// </summary>
        bool isLeftMouse;
        bool isRightMouse;
        /// <summary>
        /// This is the cell found by the latest GetGridMap call, or null if the pointer was outside
        /// the grid.
        /// </summary>
        GridMap tempGrid;

        /// <summary>
        /// GetNeighbors keeps a neighbour only if its coordinate on the moved axis lies in [0,
        /// mapSize).
        /// </summary>
        public Vector2Int mapSize;                          //地图大小
        /// <summary>
        /// GetNeighbors skips any position found in this list. Contains scans the whole list, and
        /// the list must be non-null before GetNeighbors is called.
        /// </summary>
        List<Vector3Int> obstacle;                    //障碍

        // --------------------------- 一、基础
        public override void Init(Enum_uiOpenApi _uiOpenApi)
        {
            uiOpenApi = _uiOpenApi;
            // uiOpenApi is stored on every call before this check, so reopening through another
            // API updates it even when setup is skipped.
            if (!isInit)       //第一次初始化
            {
                this.uiType = Enum_uiType.ui;
                uiOpenWith = Enum_uiSwitchType.none;
                uiCloseWith = Enum_uiSwitchType.none;
                hasMask = true;
                base.Init(_uiOpenApi);
                isInit = true;
            }
            else
            {
                if (go == null)             //仅标记了基础属性没有加载资源，就用预制体路径进行初始化
                {
                    base.Init(_uiOpenApi);
                }
            }
        }

        public override void RegisterEvent()
        {
            base.RegisterEvent();
        }

        public override void ButtonOpen()
        {
            base.ButtonOpen();
        }

        public override void ButtonClose()
        {
            base.ButtonClose();
        }


        public override void OnCreat(object[] objs)
        {
            base.OnCreat(objs);

            // The view component is added and linked before panel is cast, because InitLogic reads
            // panel's transforms, renderers and buttons.
            ui = go.AddComponent<UIEditorPanel>();
            ui.InitPanel(this);

            panel = ui as UIEditorPanel;

            ShowUI();
            SetBtnClick();
            SetTextContent();
            SetImgContent();

            InitLogic();
        }

        public override void SetImgContent()
        {
            
        }

        public override void SetTextContent()
        {
            
        }

        public override void SetBtnClick()
        {
            
        }

        public override void InitLogic()
        {
            // Sizes, section counts and scale must be set before CheckWorldRange computes the drag
            // bounds. rt must be set before any move, since every drag and scale step goes through
            // it.
            gridWidth = 1920;
            gridHeight = 3408;
            horizontalCount = 1;
            verticalCount = 1;
            nowScale = 1f;
            oldScale = nowScale;
            rt = panel.trs_MapParent as RectTransform;
            pos = rt.localPosition;

            // The background draws one order above the canvas and every Spine sprite two orders
            // above, so the Spine sprites sit over the background.
            panel.sr_bg_1.sortingOrder = canvas.sortingOrder + 1;

            foreach (SpriteRenderer item in panel. trs_spine.GetComponentsInChildren<SpriteRenderer>()) {
                item.sortingOrder = canvas.sortingOrder + 2;
            }

            // For example, with gridWidth 1920, one section, scale 1 and a showWidth of 1080, x
            // may range from -420 to 420.
            CheckWorldRange();

            mapEditor_Config = ManagerBase<XmlManager>.instance.GetConfigData<MapEditor_Config>(1);


            // 生成地图
            CreateMap();
            ChangeEditorMode(Enum_editorMode.none);

            if (ManagerBase<RoleManager>.instance.role == null)   //测试场景不经登录：弟子的属性要一个空角色
                ManagerBase<RoleManager>.instance.role = new Role("", "", new RoleRes(), new RoleOperateData(), new TaskData(), new KillerListData(), new ILRuntimeDemo.GuideData(), new ShopBoxData(), new PropData(), new ItemLegendMonoData(), new StrongLegendData());
            DiscipleController disciple = ManagerBase<GameManager>.instance.CreateDisciple(10021000);
            // Loading finishes in the callback. An empty result returns early; otherwise the first
            // object is instantiated at the origin.
            ManagerBase<DownLoadManager>.instance.AddDown("spine_ptDiZi", Enum_abType.Spine, (obj) => {
                Debug.Log("弟子加载完成：" + obj.Length);
                if (obj.Length == 0) {
                    return;
                }
                GameObject go = obj[0] as GameObject;
                GameObjectUtils.Instantiate(go, Vector2.zero);
                Debug.Log("弟子加载完成1：" + go);
            });

            // The listener captures the disciple created above and plays Run on its FSM with the
            // flag set to true.
            panel.btn_draw.onClick.AddListener(()=> {
                disciple.m_FSM.PlayAnim(Enum_anim.Run, true);
            });
        }

        //创建下拉菜单
        void SetDropBuilding() {
            // The options are cleared before refilling so repeated calls don't duplicate them.
            // Each Stronghold_Config becomes an "ID:name" entry, in config-list order.
            panel.dropDown_building.ClearOptions();
            List<IConfig> list = ManagerBase<XmlManager>.instance.GetConfigList<Stronghold_Config>();
            for (int i = 0; i < list.Count; i++)
            {
                Stronghold_Config sh_Config = (Stronghold_Config)list[i];
                Dropdown.OptionData option = new Dropdown.OptionData();
                option.text = $"{sh_Config.ID}:{sh_Config.name}";
                panel.dropDown_building.options.Add(option);
            }
            // The change listener only logs the index of the chosen option.
            panel.dropDown_building.onValueChanged.AddListener((val)=> {
                Debug.Log(val);
            });
        }

        /// <summary>
        /// Choosing the active mode again switches it off: draw followed by draw leaves none, while
        /// any other choice switches directly.
        /// </summary>
        public void ChangeEditorMode(Enum_editorMode mode) {
            if(enum_editorMode == mode) {
                enum_editorMode = Enum_editorMode.none;
            } else {
                enum_editorMode = mode;
            }
            
            // The active mode's button gets alpha 1 and the others 0.5, and the building dropdown
            // shows only in building mode. None and camMove look the same.
            switch (enum_editorMode)
            {
                case Enum_editorMode.none:
                    panel.btn_draw.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                    panel.btn_building.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                    panel.dropDown_building.gameObject.SetActive(false);
                    panel.btn_Astar.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                    break;
                case Enum_editorMode.camMove:
                    panel.btn_draw.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                    panel.btn_building.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                    panel.dropDown_building.gameObject.SetActive(false);
                    panel.btn_Astar.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                    break;
                case Enum_editorMode.draw:
                    panel.btn_draw.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1);
                    panel.btn_building.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                    panel.dropDown_building.gameObject.SetActive(false);
                    panel.btn_Astar.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                    break;
                case Enum_editorMode.building:
                    panel.btn_draw.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                    panel.btn_building.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1);
                    panel.dropDown_building.gameObject.SetActive(true);
                    panel.btn_Astar.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                    break;
                case Enum_editorMode.aStar:
                    panel.btn_draw.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                    panel.btn_building.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                    panel.dropDown_building.gameObject.SetActive(false);
                    panel.btn_Astar.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1);
                    break;
            }
        }

        /// <summary>
        /// Each mode button handler goes through ChangeEditorMode, so a second press of the same
        /// button returns to none.
        /// </summary>
        void OnClickBtnDraw() {
            ChangeEditorMode(Enum_editorMode.draw);
        }

        void OnClickBtnBuilding() {
            ChangeEditorMode(Enum_editorMode.building);
        }

        void OnClickBtnAstar() {
            ChangeEditorMode(Enum_editorMode.aStar);
        }

        void OnClickBtnImport() {
            Debug.Log("配置表:导入");
        }

        void OnClickBtnExport() {
            string mapData = "";
            // Within a row, values are joined by commas, and "|" follows each row's last value.
            // For example, with three cells per row, rows 0,1,0 and 1,1,0 give "0,1,0|1,1,0|".
            // Here r selects the inner dictionary key and c the outer one.
            for (int r = 0; r < cellNumberX; r++)
            {
                for (int c = 0; c < cellNumberX; c++)
                {
                    if (c == 0)
                    {
                        mapData += dict_gridMap[c][r].blockingNum;
                    }
                    else
                    {
                        mapData += "," + dict_gridMap[c][r].blockingNum;
                        if (c == cellNumberX - 1)
                        {
                            mapData += "|";
                        }
                    }
                }
            }

            // In the editor, Application.dataPath is the project's Assets folder, so this edits
            // the source config file directly.
            string path = Application.dataPath + "/HotUpdateResources/Config/MapEditor_Config.txt";
            string[] lines = System.IO.File.ReadAllLines(path);
            List<string> newlines = new List<string>();
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                // Only a line starting with this exact tab-separated prefix is replaced: the
                // prefix is kept and the new data appended. Every other line is copied unchanged,
                // so if no line matches, the file is written back as it was.
                if (line.StartsWith("1\t地图1\t90\t90\t"))
                {
                    newlines.Add("1\t地图1\t90\t90\t" + mapData);
                }
                else
                {
                    newlines.Add(line);
                }
            }
            // WriteAllLines overwrites the whole file with the rebuilt line list.
            System.IO.File.WriteAllLines(path, newlines);
            Debug.Log("配置表:导出成功");
        }

        private void CreateMap()
        {
        }

        private void CreateBiaoche() {
            ManagerBase<DownLoadManager>.instance.AddDown("model_biaoche", Enum_abType.Model, DownBiaocheBack);
        }

        private void DownBiaocheBack(object[] obj) {

        }

        private void BiaocheMoveComplete(object[] obj) {
            Debug.Log(obj[0] as string);
        }

        private void CreateEnemy() {
            ManagerBase<DownLoadManager>.instance.AddDown("spine_enemyDizi", Enum_abType.Spine, DownSpineBack);
        }

        private void DownSpineBack(object[] obj) {
            // The list is created only on the first load, so later loads keep the earlier entries.
            if (listPlayer == null) {
                listPlayer = new List<CharacterController>();
            }
            for (int i = 0; i < 2; i++)
            {
                GameObject go = GameObject.Instantiate(obj[0] as GameObject);
                GameExtra.Identity(go.transform, panel.trs_spine);
                bool searching = true;
                // Random.Range with int arguments excludes the maximum, so x is drawn from [0,
                // cellNumberX) and y from [0, cellNumberY). The loop keeps drawing until it finds
                // a cell whose blockingNum is 0.
                while (searching) {
                    int randX = UnityEngine.Random.Range(0, cellNumberX);
                    int randY = UnityEngine.Random.Range(0, cellNumberY);
                    int blockingNum = dict_gridMap[randX][randY].blockingNum;
                    if (blockingNum == 0) {
                        searching = false;
                    }
                }
            }
        }

        private Vector3 GetGridPos(int x, int y) {
            return new Vector3(0f, 0f, 0f);
        }
        
        #region --------------------------鼠标拖动地图
        public void OnPointerDown(PointerEventData eventData)
        {
        }
        public void OnPointerUp(PointerEventData eventData)
        {
        }

        /// <summary>
        /// 开始拖拽
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
            Vector3 globalMousePos;
            // A null camera is the form Unity expects for a Screen Space Overlay canvas. If the
            // point can't be projected, offset keeps its previous value.
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, null, out globalMousePos))
            {
                offset = rt.localPosition - globalMousePos;
            }
        }
        /// <summary>
        /// 拖动中
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
            // Drags pan the map only in none mode, so in draw mode the same mouse movement paints
            // cells instead.
            if (enum_editorMode == Enum_editorMode.none) {
                SetDraggedPosition(eventData);
            }
        }
        /// <summary>
        /// 拖动结束
        /// </summary>
        public void OnEndDrag(PointerEventData eventData)
        {
        }

        /// <summary>
        /// 拖拽的时候跟随鼠标
        /// </summary>
        private void SetDraggedPosition(PointerEventData eventData)
        {
            Vector3 globalMousePos;
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, null, out globalMousePos))
            {
                rt.localPosition = offset + globalMousePos;
                // DragRangeLimit clamps the new position and copies it to the Spine layer, so both
                // layers stay aligned.
                DragRangeLimit();
            }
        }
        #endregion



        #region --------------------------世界地图上下左右范围
        /// <summary>
        /// 检测世界范围
        /// </summary>
        private void CheckWorldRange()
        {
            // Each bound is half the amount by which the scaled map exceeds the visible area. For
            // example, gridWidth 1920 at scale 0.5 with showWidth 720 gives (960 - 720) * 0.5 =
            // 120, so x may range from -120 to 120.
            minWidth = -((gridWidth * horizontalCount * nowScale) - GameRoot.uiroot.showWidth) * 0.5f;                           //x轴左侧边界
            maxWidth = ((gridWidth * horizontalCount * nowScale) - GameRoot.uiroot.showWidth) * 0.5f;                            //x轴右侧边界
            minHeight = -((gridHeight * verticalCount * nowScale) - GameRoot.uiroot.showHeight) * 0.5f;                          //Y轴下侧边界
            maxHeight = ((gridHeight * verticalCount * nowScale) - GameRoot.uiroot.showHeight) * 0.5f;
        }
        #endregion



        #region --------------------------Astar寻路

        private void AstarInit() {

        }

        //寻路
        public IEnumerator AStarSearchPath(CharacterController characterController, string corName, Vector2Int v2pos) {

            yield return null;
        }

        //获取邻居点
        List<Vector3Int> GetNeighbors(Vector3Int target)
        {
            // This returns up to four orthogonal neighbours in the order up, right, left, down.
            // For example, target (0,0) on a 3x3 map with no obstacles gives (0,1) and (1,0).
            List<Vector3Int> list = new List<Vector3Int>();
            //格子坐标系y轴向上移动1个单位
            Vector3Int up = target + Vector3Int.up;
            Vector3Int right = target + Vector3Int.right;
            Vector3Int left = target - Vector3Int.right;
            Vector3Int down = target - Vector3Int.up;
            // Each test checks only the axis that moved, so the target itself must already lie
            // inside the map.
            if (up.y < mapSize.y && !obstacle.Contains(up))
            {
                list.Add(up);
            }
            if (right.x < mapSize.x && !obstacle.Contains(right))
            {
                list.Add(target + Vector3Int.right);
            }
            if (left.x >= 0 && !obstacle.Contains(left))
            {
                list.Add(target - Vector3Int.right);
            }
            if (down.y >= 0 && !obstacle.Contains(down))
            {
                list.Add(target - Vector3Int.up);
            }
            return list;
        }

        //计算启发函数
        int GetHeuristic(Vector3Int posA, Vector3Int posB)
        {
            // This is the Manhattan distance; for example, (1,2) to (4,0) gives 3 + 2 = 5. With
            // four-way moves it never exceeds the true number of steps.
            return Mathf.Abs(posA.x - posB.x) + Mathf.Abs(posA.y - posB.y);
        }

        //找到开启列表中路径花费最小的点
        Vector3Int GetShortestPos(CharacterController characterController) {
            KeyValuePair<Vector3Int, int> min = new KeyValuePair<Vector3Int, int>(Vector3Int.zero, int.MaxValue);
            return min.Key;
        }



        List<GridMap> GetAstarPath(CharacterController characterController) {

            return new List<GridMap>();
        }

        void SetPlayerMove(List<GridMap> path, CharacterController characterController) {
            // The path must be non-empty, because RemoveAt(-1) throws ArgumentOutOfRangeException.
            path.RemoveAt(path.Count - 1);

        }
        #endregion



        #region --------------------------鼠标滚轮放大减小地图
        void SetScaleMap(float _scale) {
            nowScale = _scale;
            // Multiplying the position by the ratio of new to old scale keeps the map point at the
            // view centre in place. For example, going from scale 1 to 0.5 moves x from 400 to
            // 200.
            float scaleRatio = nowScale / oldScale;
            oldScale = nowScale;
            rt.localPosition = new Vector3(rt.localPosition.x * scaleRatio, rt.localPosition.y * scaleRatio, 1);
            panel.trs_MapParent.localScale = new Vector3(1f * nowScale, 1f * nowScale, 1);
            // The bounds shrink with the scale, so they are recomputed before DragRangeLimit
            // clamps the position. That call also resets z to 0 and copies the scale to trs_spine.
            CheckWorldRange();
            DragRangeLimit();
        }

        //点击官城后，视角强制移动到中心
        private void CamMove2SelectHero(Transform trsAim) {
            // The mode field is set directly rather than through ChangeEditorMode, so the button
            // colours don't change during the jump.
            enum_editorMode = Enum_editorMode.camMove;
            SetScaleMap(1f);
            float posX = -trsAim.localPosition.x;
            // Negating the target's position brings it to the view centre, and the extra 300
            // places it 300 units above the centre. For example, a target at (500, 200) gives
            // (-500, 100) before clamping.
            float posY = -trsAim.localPosition.y + 300;
            float clampedX = Mathf.Clamp(posX, minWidth, maxWidth);
            float clampedY = Mathf.Clamp(posY, minHeight, maxHeight);
            Vector3 v3 = new Vector3(clampedX, clampedY, 0);
            // Both layers are set here because this path skips DragRangeLimit, which would
            // otherwise copy the position to trs_spine.
            panel.trs_MapParent.localPosition = v3;
            panel.trs_spine.localPosition = v3;
            enum_editorMode = Enum_editorMode.none;
        }

        public void Update()
        {
            switch (enum_editorMode) {
                case Enum_editorMode.none:
                    offsetMouse = Input.GetAxis("Mouse ScrollWheel");//获取鼠标滚轮
                    if (offsetMouse != 0) {
                        // The new scale is clamped to [0.34, 1]; for example, 0.9 plus a delta of
                        // 0.2 gives 1.
                        SetScaleMap(Mathf.Clamp(nowScale + offsetMouse, 0.34f, 1f));
                    }
                    break; 
                case Enum_editorMode.draw:
                    // Only one branch of this chain runs per frame, so if several button changes
                    // land on the same frame, only the first one in this order is recorded.
                    if (Input.GetMouseButtonDown(0)) {
                        isLeftMouse = true;
                    } else if (Input.GetMouseButtonUp(0)) {
                        isLeftMouse = false;
                    } else if (Input.GetMouseButtonDown(1)) {
                        isRightMouse = true;
                    } else if (Input.GetMouseButtonUp(1)) {
                        isRightMouse = false;
                    }
                    // While a button is held, the cell under the cursor is set on every Update
                    // call. Left marks it blocked (1, editor_red) and right marks it open (0,
                    // editor_green), and left wins if both are held.
                    if (isLeftMouse || isRightMouse) {
                        tempGrid = GetGridMap();
                        if (tempGrid != null) {
                            if (isLeftMouse) {
                                tempGrid.blockingNum = 1;
                                ManagerBase<SpriteManager>.instance.SetImgSprite(tempGrid.img, "altas_Editor", "editor_red");
                            } else if (isRightMouse) {
                                tempGrid.blockingNum = 0;
                                ManagerBase<SpriteManager>.instance.SetImgSprite(tempGrid.img, "altas_Editor", "editor_green");
                            }
                        }
                    }
                    break;
                case Enum_editorMode.building:
                    break;
                case Enum_editorMode.aStar:
                    if (Input.GetMouseButtonUp(1)) {
                        tempGrid = GetGridMap();
                        if (listPlayer != null && listPlayer.Count > 0) {
                            for (int i = 0; i < listPlayer.Count; i++)
                            {
                                // Each coroutine is keyed "AStarSearchPath" plus the character's
                                // index and is given the clicked cell as its target.
                                ManagerBase<CoroutineManager>.instance.StartCor("AStarSearchPath" + i, AStarSearchPath(listPlayer[i], "AStarSearchPath" + i, new Vector2Int(tempGrid.x, tempGrid.y)));
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Keeping the current fade tween lets the next PingPongColor call pause it.
        /// </summary>
        Tweener nowBuildEffectTweener;
        void PingPongColor(SpriteRenderer sr, float fromVal, float toVal) {
            if (nowBuildEffectTweener != null) {
                nowBuildEffectTweener.Pause();
            }
            // Alpha moves linearly from fromVal to toVal over 0.5 s, with RGB forced to white. On
            // completion the method calls itself with the ends swapped (0.3 to 1, then 1 to 0.3),
            // so the fade repeats until a later call pauses it and its completion never fires.
            nowBuildEffectTweener = DOTween.To(value => {
                sr.color = new Color(1,1,1,value);
            }, fromVal, toVal, 0.5f).SetEase(Ease.Linear).OnComplete(() => {
                PingPongColor(sr, toVal, fromVal);
            });
            
        }
        
        //鼠标位置获取坐标集
        GridMap GetGridMap() {
            // The mouse position is measured from the screen centre, shifted by the container
            // position and divided by the scale, so screen pixels are treated as container units.
            float pointX = (Input.mousePosition.x - panel.trs_MapParent.localPosition.x - Screen.width / 2f) / nowScale;
            float pointY = (Input.mousePosition.y - panel.trs_MapParent.localPosition.y - Screen.height / 2f) / nowScale;
            float pointM = pointX * Mathf.Sqrt(2);
            // Taken together, v = pointX + 2 * (top - pointY) and w = -pointX + 2 * (top -
            // pointY), where top = cellNumberX * 0.5 * cellHeight. For example, with cellWidth
            // 100, cellHeight 50 and cellNumberX 10, top is 250: point (0,150) gives v = w = 200,
            // which is cell (2,2).
            float pointN = -(pointY - cellNumberX * 0.5f * cellHeight) * 2 * Mathf.Sqrt(2);
            float v = (pointM + pointN) / Mathf.Sqrt(2);
            float w = (-pointM + pointN) / Mathf.Sqrt(2);
            // A point outside [0, cellWidth * cellNumberX] on either axis returns null. For
            // example, point (100,250) from the example above gives w = -100 and is rejected.
            if (v < 0 || v > cellWidth * cellNumberX || w < 0 || w > cellWidth * cellNumberX) {
                Debug.Log("超出范围");
                return null;
            }
            // Flooring by cellWidth gives the index; for example, v = 250 with cellWidth 100 gives
            // 2.
            int x = Mathf.FloorToInt(v / cellWidth);
            int y = Mathf.FloorToInt(w / cellWidth);
            Debug.Log("坐标:" + x + "*" + y);
            return dict_gridMap[x][y];
        }

        void DragRangeLimit() {
            // The Spine layer takes the clamped position and the container's scale, so it moves
            // and zooms with the map.
            rangeX = Mathf.Clamp(rt.localPosition.x, minWidth, maxWidth);
            rangeY = Mathf.Clamp(rt.localPosition.y, minHeight, maxHeight);
            rt.localPosition = new Vector3(rangeX, rangeY, 0);
            panel.trs_spine.localPosition = rt.localPosition;
            panel.trs_spine.localScale = rt.localScale;
        }
        #endregion
    }
}
