/*
 * Drives the orthographic main camera over the main map: drag-to-pan with smoothing, pinch zoom
 * between configured sizes, clamping to the map bounds, and tweened focus on a point or a followed
 * transform. Create must run first: it finds MainCamera and UICamera by name, attaches this
 * component and overrides the static defaults from Camera_Config. Start subscribes the zoom
 * handlers and caches the map's bounds and position. After that, Update eases the camera toward
 * endPosition each frame, a target written by both dragging and LookAt.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using HotFix_Project;

namespace HotFix_Project
{
public class GameCamera : MonoBehaviour
{
    public static Camera _camera;
    public static Camera _cameraUI;

    #region 主摄像机基础属性

    /// <summary>
    /// The pinch delta times scaleSpeed is clamped to [minScale, maxScale], so each zoom event
    /// changes the size by at least 1. For example, a delta of 1000 gives 0.05, which is raised to
    /// 1.
    /// </summary>
    public float scaleSpeed = 0.00005f;
    private float minScale = 1f, maxScale = 150f;
    public static int maxSize = 16, minSize = 7;
    public static float speed = 8;
    public static float operateSize = 8;
    public static float lookupTime = 0.5f;
    /// <summary>
    /// This is the point the camera eases toward. It is static so the LookAt tween callback can set
    /// it.
    /// </summary>
    private static Vector3 endPosition = new Vector3(-2.7f, 3.2f);
    private float ClampMinX;
    private float ClampMaxX;
    private float ClampMinY;
    private float ClampMaxY;
    #endregion

    private GameMap map;
    private Bounds bounds;
    private Vector3 mapPos;
    /// <summary>
    /// While isLookTF is set, Update tracks target: drag input is overwritten and bounds clamping
    /// is skipped.
    /// </summary>
    private static bool isLookTF;
    private Vector3 startPosition;
    private static Transform target;
    public static void Create()
    {
        _camera = GameObject.Find("MainCamera").GetComponent<Camera>();
        _cameraUI = GameObject.Find("UICamera").GetComponent<Camera>();
        if (_camera != null)
        {
            _camera.gameObject.AddComponent<GameCamera>();
        }
        else
        {
            Debug.LogError("Create() Cannot Find Camera In Scene!");
        }
        Camera_Config config = ManagerBase<XmlManager>.instance.GetConfigData<Camera_Config>();
        {
            // Without a config the field defaults stay in use.
            if (config != null)
            {
                maxSize = config.maxSize;
                minSize = config.minSize;
                speed = config.speed;
                operateSize = config.operateSize;
                lookupTime = config.lookupTime;
            }
        }
    }

    private void Start()
    {
        GameInput.OnTouchZoomPlusEvent += ZoomPlus;
        GameInput.OnTouchZoomLessEvent += ZoomLess;
        map = ManagerBase<MapManager>.instance.GetMap(Enum_GameMap.main);
        bounds = map.GetMapBounds();
        mapPos = map.GetMapPos();
    }

    private void ZoomPlus(float deltaPinch)
    {
        // A step can overshoot minSize once; the next event then snaps it back. For example, size
        // 7.5 drops to 6.5, and the next pinch resets it to 7.
        if (_camera.orthographicSize <= minSize)
        {
            _camera.orthographicSize = minSize;
            return;
        }

        _camera.orthographicSize -= Mathf.Clamp(deltaPinch * scaleSpeed, minScale, maxScale);
    }

    private void ZoomLess(float deltaPinch)
    {
        // This mirrors ZoomPlus. For example, 15.5 grows to 16.5, and the next pinch snaps it to
        // 16.
        if (_camera.orthographicSize >= maxSize)
        {
            _camera.orthographicSize = maxSize;
            return;
        }

        _camera.orthographicSize += Mathf.Clamp(deltaPinch * scaleSpeed, minScale, maxScale);
    }

    #region 小功能 看向目标位置

    public static void LookAt(Vector3 v3, float size = 0, TweenCallback callback = null)
    {
        // Follow mode is cancelled first so Update's normal path runs. When the move finishes,
        // endPosition is set to the reached spot so the per-frame lerp holds the camera there.
        ClearLookAt();
        // A size of 0 means the default operateSize.
        if (size == 0)
            size = operateSize;

        _camera.transform.DOLocalMove(new Vector3(v3.x,v3.y, -50), lookupTime, false).onComplete = () =>
        {
            endPosition = _camera.transform.position;
        };

        // The callback is on the size tween, so it fires after lookupTime.
        var tween = _camera.DOOrthoSize(size, lookupTime);
        if (callback != null)
            tween.onComplete = callback;
    }

    public static void LookAt(Transform transform, float size = 0, TweenCallback callback = null)
    {
        // Nothing moves at once here; Update eases toward target each frame until ClearLookAt or
        // the other LookAt overload runs.
        isLookTF = true;
        target = transform;
        if (size == 0)
            size = operateSize;

        var tween = _camera.DOOrthoSize(size, lookupTime);
        if (callback != null)
            tween.onComplete = callback;
    }

    public static void ClearLookAt()
    {
        isLookTF = false;
        target = null;
    }

    #endregion

    void Update()
    {

        // A press over UI returns from Update entirely, so that frame also skips following, easing
        // and clamping. Its start point is still taken, so a drag that leaves the UI pans from it.
        if (Input.GetMouseButtonDown(0))
        {
            startPosition = _camera.ScreenToWorldPoint(Input.mousePosition);
            if (IsPointerOverUIObject())
            {
                return;
            }
        }

        if (Input.GetMouseButton(0))
        {
            if (IsPointerOverUIObject())
            {
                return;
            }
            // The camera moves opposite to the pointer's world displacement, so the dragged ground
            // follows the finger. For example, a start at world (0,0), the pointer now at (1,0)
            // and the camera at (5,5) give endPosition (4,5).
            endPosition = -(_camera.ScreenToWorldPoint(Input.mousePosition) - startPosition) + transform.position;
        }

        // A followed transform that was destroyed ends follow mode.
        if (isLookTF && target == null)
            ClearLookAt();

        if (isLookTF)
        {
            // The followed point sits 2 units below the target.
            endPosition = new Vector3(target.position.x, target.position.y-2);
            // Each frame covers a share of the remaining distance equal to deltaTime * speed,
            // about 0.13 at 60 fps with speed 8.
            transform.position = Vector3.Lerp(new Vector3(transform.position.x, transform.position.y, -50), new Vector3(endPosition.x, endPosition.y, -50), Time.deltaTime * speed);
            Debug.DrawLine(transform.position, new Vector3(endPosition.x, endPosition.y, -5), Color.red);
            return;
        }


        //方向赋值  实现移动
        ClampMove();
        transform.position = Vector3.Lerp(new Vector3(transform.position.x, transform.position.y, -50), new Vector3(endPosition.x, endPosition.y, -50), Time.deltaTime * speed);
        Debug.DrawLine(transform.position, new Vector3(endPosition.x, endPosition.y, -5), Color.red);

        // Clamping comes after the lerp, so the camera never rests outside the limits ClampMove
        // just computed.
        transform.position = new Vector3(Mathf.Clamp(_camera.transform.position.x, ClampMinX, ClampMaxX), Mathf.Clamp(_camera.transform.position.y, ClampMinY, ClampMaxY), -50);
    }

    private bool IsPointerOverUIObject()
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        // The check is true when any raycaster in the EventSystem reports a hit under the pointer.
        return results.Count > 0;
    }

    private void ClampMove()
    {
        if (map != null)
        {
            // The map edges are its centre plus or minus half its size. The view half-height is
            // orthographicSize, kept 1 unit inside the edges. The half-width is that times the
            // screen's aspect ratio. For example, with a 40 by 20 map at the origin, size 8 and a
            // 720 by 1280 screen, Y stays within ±1 and X within ±14.9375.
            var maxSizeY = bounds.size.y / 2 + mapPos.y;
            var minSizeY = -bounds.size.y / 2 + mapPos.y;
            var maxSizeX = bounds.size.x / 2 + mapPos.x;
            var minSizeX = -bounds.size.x / 2 + mapPos.x;

            ClampMaxY = maxSizeY - (_camera.orthographicSize + 1);
            ClampMinY = minSizeY + (_camera.orthographicSize + 1);

            var ratio = (float)Screen.width / Screen.height;

            ClampMaxX = maxSizeX - (_camera.orthographicSize + 1) * ratio;
            ClampMinX = minSizeX + (_camera.orthographicSize + 1) * ratio;
        }
    }
}
}
