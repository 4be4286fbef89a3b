/*
 * Builds a 10×10 grid of square, clickable cells in a UI panel and lets the mouse edit it. OnCreat
 * attaches the panel component and then reaches CreateMap through InitLogic, which fills dictMap
 * with the cell objects. Update raycasts from the cursor against each cell's BoxCollider and turns
 * the hit object's "x*y" name back into dictMap keys. Holding the left button marks cells blocked
 * and holding the right button clears them. Releasing the middle button on a free cell picks the
 * start cell and then the end cell, and a third pick resets both.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
namespace HotFix_Project{
    public class UICaseAStar2DPanelCtrl : CtrlBase {
    private UICaseAStar2DPanel panel;

    public int mapNumX;
    public int mapNumY;

    /// <summary>
    /// Outer key is the column x (0 to mapNumX-1) and inner key is the row y; each AStarGrid holds
    /// the cloned cell's Transform and Image.
    /// </summary>
    public Dictionary<int, Dictionary<int, AStarGrid>> dictMap;

    Ray ray;
    RaycastHit hit;

    /// <summary>
    /// The first call sets the type, no open/close transition and a mask, then runs base.Init once
    /// and sets isInit; later calls rerun base.Init only when go is null.
    /// </summary>
    public override void Init (Enum_uiOpenApi _uiOpenApi) {
        uiOpenApi = _uiOpenApi;
        if (!isInit) {
            uiType = Enum_uiType.ui;
            uiOpenWith = Enum_uiSwitchType.none;

            uiCloseWith = Enum_uiSwitchType.none;

            hasMask = true;

            base.Init (_uiOpenApi);
            isInit = true;
        } else {

            if (go == null) {
                base.Init (_uiOpenApi);
            }
        }
    }

    public override void RegisterEvent () {
        base.RegisterEvent ();
    }

    public override void OnEnter () {
        base.OnEnter ();
    }

    public override void OnLeave () {
        base.OnLeave ();
    }

    public override void ButtonOpen () {
        base.ButtonOpen ();
    }

    public override void ButtonClose () {
        base.ButtonClose ();
    }

    /// <summary>
    /// Order matters here: the component must be added and given InitPanel before panel is read,
    /// and InitLogic runs last because CreateMap uses panel.img_demo.
    /// </summary>
    public override void OnCreat (object[] objs) {
        base.OnCreat (objs);

        ui = go.AddComponent<UICaseAStar2DPanel> ();
        ui.InitPanel (this);
        panel = ui as UICaseAStar2DPanel;

        ShowUI ();
        SetBtnClick ();
        SetTextContent ();
        SetImgContent ();

        InitLogic ();

    }

    public override void InitLogic () {

        CreateMap ();
    }

    public override void SetImgContent () { }

    public override void SetTextContent () { }

    public override void SetBtnClick () { }

    public override void SetInfo (object[] objs = null, System.Action<object[]> callBack = null) {
        base.SetInfo (objs, callBack);

    }

    #region 逻辑
    void CreateMap () {
        // The open and close lists are recreated empty each time the map is built.
        openList = new List<AStarGrid> ();
        closeList = new List<AStarGrid> ();
        mapNumX = 10;
        mapNumY = 10;
        // The cell side is the smaller of the width and height divided by the cell counts, so a
        // square grid fits both ways; e.g. 1280×720 gives 128 and 72, so 72.
        float demoSize = 0;
        float demoSizeX = GameRoot.uiroot.showWidth / mapNumX;
        float demoSizeY = GameRoot.uiroot.showHeight / mapNumY;
        if (demoSizeX <= demoSizeY) {
            demoSize = demoSizeX;
        } else {
            demoSize = demoSizeY;
        }
        panel.img_demo.rectTransform ().sizeDelta = new Vector2 (demoSize, demoSize);
        // The collider is sized to the visible square so the raycasts in Update hit exactly the
        // cell under the cursor.
        panel.img_demo.GetComponent<BoxCollider> ().size = new Vector3 (demoSize, demoSize, 1);

        dictMap = new Dictionary<int, Dictionary<int, AStarGrid>> ();

        for (int i = 0; i < mapNumX; i++) {
            if (!dictMap.ContainsKey (i)) {
                dictMap.Add (i, new Dictionary<int, AStarGrid> ());
            }
            for (int j = 0; j < mapNumY; j++) {
                if (!dictMap[i].ContainsKey (j)) {
                    // Each cell is a clone of the template image, shown with SetActive(true).
                    var go = GameObject.Instantiate (panel.img_demo.gameObject);
                    go.transform.Identity (trs);
                    go.SetActive (true);

                    var tempGrid = new AStarGrid (i, j);
                    tempGrid.trs = go.transform;
                    tempGrid.img = tempGrid.trs.GetComponent<Image> ();
                    // Centres the grid on the parent's origin, with columns left to right and row
                    // 0 at the top; with demoSize 72, i=0 gives x=-324, i=9 gives x=324, and j=0
                    // gives y=324.
                    tempGrid.trs.localPosition = new Vector3 (-(mapNumX - 1) * 0.5f * demoSize + demoSize * i, (mapNumY - 1) * 0.5f * demoSize - demoSize * j, 0);
                    // Update splits this name on '*' to find the cell, so the format must stay
                    // "x*y".
                    tempGrid.trs.name = i + "*" + j;
                    //点击监听事件
                    tempGrid.trs.GetComponent<Button> ().onClick.AddListener (() => { Debug.Log (tempGrid.trs.name); });
                    dictMap[i].Add (j, tempGrid);

                }
            }
        }
    }
    /// <summary>
    /// One grid cell. Update sets blockNum to 1 for blocked and 0 for free, and only free cells can
    /// become the start or end.
    /// </summary>
    public class AStarGrid {
        public AStarGrid (int _x, int _y) {
            x = _x;
            y = _y;
        }

        public AStarGrid parentGrid;
        public int x;
        public int y;
        public Transform trs;
        public Image img;

        public int blockNum;
    }

    /// <summary>
    /// Both stay null until picked with the middle button, and they are cleared together on the
    /// third pick.
    /// </summary>
    AStarGrid startGrid;
    AStarGrid endGrid;

    List<AStarGrid> openList;
    List<AStarGrid> closeList;

    /// <summary>
    /// GetKey keeps painting while the left or right button is held, while GetKeyUp makes each
    /// middle-button release count once. Because of the else-if chain, the left button wins over
    /// the right.
    /// </summary>
    public void Update () {
        if (Input.GetKey (KeyCode.Mouse0)) {
            ray = Camera.main.ScreenPointToRay (Input.mousePosition);
            if (Physics.Raycast (ray, out hit, 100)) {
                // The hit collider's name must have the form "int*int"; int.Parse throws on any
                // other name.
                var strs = hit.collider.name.Split ('*');
                int x = int.Parse (strs[0]);
                int y = int.Parse (strs[1]);
                if (dictMap.ContainsKey (x) && dictMap[x].ContainsKey (y)) {
                    var tempGrid = dictMap[x][y];
                    // Painting a chosen start or end cell does not clear that choice; the reset
                    // branch below reads blockNum to choose its sprite.
                    tempGrid.blockNum = 1;
                    ManagerBase<SpriteManager>.instance.SetImgSprite (tempGrid.img, Enum_Altas.altas_Battle.ToString (), "click_point_red");
                }
            }
        } else if (Input.GetKey (KeyCode.Mouse1)) {
            ray = Camera.main.ScreenPointToRay (Input.mousePosition);
            if (Physics.Raycast (ray, out hit, 100)) {
                var strs = hit.collider.name.Split ('*');
                int x = int.Parse (strs[0]);
                int y = int.Parse (strs[1]);
                if (dictMap.ContainsKey (x) && dictMap[x].ContainsKey (y)) {
                    var tempGrid = dictMap[x][y];
                    tempGrid.blockNum = 0;
                    ManagerBase<SpriteManager>.instance.SetImgSprite (tempGrid.img, Enum_Altas.altas_Battle.ToString (), "click_point_blue");
                }
            }
        } else if (Input.GetKeyUp (KeyCode.Mouse2)) {
            ray = Camera.main.ScreenPointToRay (Input.mousePosition);
            if (Physics.Raycast (ray, out hit, 100)) {
                var strs = hit.collider.name.Split ('*');
                int x = int.Parse (strs[0]);
                int y = int.Parse (strs[1]);
                if (dictMap.ContainsKey (x) && dictMap[x].ContainsKey (y)) {
                    var tempGrid = dictMap[x][y];

                    //如果点击的是无障碍阻塞格子
                    if (tempGrid.blockNum == 0) {
                        if (startGrid == null) {
                            Debug.Log ("设置起点");
                            startGrid = tempGrid;
                            ManagerBase<SpriteManager>.instance.SetImgSprite (startGrid.img, Enum_Altas.altas_Battle.ToString (), "click_point_green");
                        } else if (endGrid == null) {
                            Debug.Log ("设置终点");
                            endGrid = tempGrid;
                            ManagerBase<SpriteManager>.instance.SetImgSprite (endGrid.img, Enum_Altas.altas_Battle.ToString (), "click_point_green");
                        } else {
                            if (startGrid.blockNum == 0) {
                                ManagerBase<SpriteManager>.instance.SetImgSprite (startGrid.img, Enum_Altas.altas_Battle.ToString (), "click_point_blue");
                            } else {
                                ManagerBase<SpriteManager>.instance.SetImgSprite (startGrid.img, Enum_Altas.altas_Battle.ToString (), "click_point_red");
                            }
                            if (endGrid.blockNum == 0) {
                                ManagerBase<SpriteManager>.instance.SetImgSprite (endGrid.img, Enum_Altas.altas_Battle.ToString (), "click_point_blue");
                            } else {
                                ManagerBase<SpriteManager>.instance.SetImgSprite (endGrid.img, Enum_Altas.altas_Battle.ToString (), "click_point_red");
                            }
                            startGrid = null;
                            endGrid = null;

                        }

                    }

                }
            }
        }
    }

    void xunlu () {
        while (openList.Count > 0) {
            var tempAStarGrid = openList[0];

            closeList.Add (openList[0]);
        }
    }
    #endregion

    }
}
