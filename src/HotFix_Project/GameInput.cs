/*
 * Turns Unity and EasyTouch input into static events that other code subscribes to. Creat must run
 * once, after GameRoot.GameRootGo exists. It builds an object under that root holding this
 * component and EasyTouch, then hooks EasyTouch's touch-down, pinch, tap and swipe events to
 * static handlers that forward them to the public actions. Each frame, Update polls a fixed set of
 * keys and the left mouse release. Taps cast a ray from GameCamera._camera through the pointer and
 * report the nearest object hit.
 */
using System;
using System.Collections.Generic;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.EventSystems;
namespace HotFix_Project
{
    /// <summary>
    /// 接收硬件的输入
    /// </summary>
    public class GameInput : MonoBehaviour
    {
        /// <summary>
        /// 键盘按键事件 
        /// </summary>
        public static Action<KeyCode, Enum_KeyboardStatus> OnKeyboardEvent;

        /// <summary>
        /// 触摸屏事件 
        /// </summary>
        public static Action<Gesture> OnTouchScreenEvent;

        /// <summary>
        /// 物体触摸事件 
        /// </summary>
        public static Action<GameObject> OnTouchObjectEvent;

        /// <summary>
        /// 手机缩放  变大
        /// </summary>
        public static Action<float> OnTouchZoomPlusEvent;

        /// <summary>
        /// 手机缩放 变小
        /// </summary>
        public static Action<float> OnTouchZoomLessEvent;

        /// <summary>
        /// 触摸结束
        /// </summary>
        public static Action<Vector3> OnTouchUpEvent;

        /// <summary>
        /// 滑动屏幕
        /// </summary>
        public static Action<Gesture> OnSwipeEvent;

        /// <summary>
        /// 标记鼠标按下的位置，以便以后与 鼠标抬起时的位置来计算 鼠标的移动距离 ，进而过滤掉一定范围内的移动误差
        /// </summary>
        private Vector3 mousePos;

        /// <summary>
        /// 缓存两手指之前的距离
        /// </summary>
        private float DoubleTouchCurrDis;

        /// <summary>
        /// Holds the one created object; Creat checks it to refuse a second call.
        /// </summary>
        private static GameObject m_Instance;

        /// <summary>
        /// 缓存按键的状态
        /// </summary>
        private static Dictionary<KeyCode, bool> m_MapKeyState = new Dictionary<KeyCode, bool>();

        public static void Creat()
        {
            // A second call throws instead of building another object and subscribing the static
            // handlers to EasyTouch again, which would make each event fire twice.
            if (m_Instance != null)
            {
                throw (new Exception("GameInput 不能重复初始化！"));
            }
            GameObject go = new GameObject("GameInput");
            m_Instance = go;
            // Passing false keeps the new object's local transform values instead of keeping its
            // world position.
            go.transform.SetParent(GameRoot.GameRootGo.transform, false);
            go.AddComponent<GameInput>();
            go.AddComponent<EasyTouch>();

            EasyTouch.On_TouchDown += HandleTouch;
            EasyTouch.On_Pinch += PinchAction;
            EasyTouch.On_SimpleTap += HandleTap;

            EasyTouch.On_Swipe += HandleSwipe;
        }

        private static void HandleSwipe(Gesture gesture)
        {
            OnSwipeEvent?.Invoke(gesture);
        }

        private static void HandleTap(Gesture gesture)
        {
            Vector3 pos = Input.mousePosition;

            RaycastHit[] hits = Physics.RaycastAll(GameCamera._camera.ScreenPointToRay(pos));
            // RaycastAll gives its hits in no set order; the nearest is the touched one.
            Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));

            // No hits means nothing is under the pointer, so no object event is raised.
            if (hits.Length == 0)
            {
                return;
            }

            HandleTouchObject(hits[0].transform.gameObject);
        }

        private static void HandleTouch(Gesture currentGesture)
        {
            // Touches that begin over a UI element are dropped here, so UI presses don't reach
            // game controls.
            if (EventSystem.current.IsPointerOverGameObject()) return;

            if (currentGesture != null)
            {
                OnTouchScreenEvent?.Invoke(currentGesture);
            }
        }

        /// <summary>
        /// 用两个手指放大缩小操作
        /// </summary>
        /// <param name="gesture"></param>
        private static void PinchAction(Gesture gesture)
        {
            // A positive delta goes to the zoom-in event; zero and negative deltas both go to the
            // zoom-out event.
            if (gesture.deltaPinch > 0)
            {
                OnTouchZoomPlusEvent?.Invoke(gesture.deltaPinch);
            }
            else
            {
                OnTouchZoomLessEvent?.Invoke(gesture.deltaPinch);
            }
        }

        private void Update()
        {
            // Only these keys are polled, so only they can reach OnKeyboardEvent; any other key
            // must be added here to produce an event.
            HandleKey(KeyCode.A);
            HandleKey(KeyCode.D);
            HandleKey(KeyCode.W);
            HandleKey(KeyCode.S);
            HandleKey(KeyCode.Space);
            HandleKey(KeyCode.Q);
            HandleKey(KeyCode.E);
            HandleKey(KeyCode.R);
            HandleKey(KeyCode.X);
            HandleKey(KeyCode.Z);
            HandleKey(KeyCode.T);
            HandleKey(KeyCode.Y);
            HandleKey(KeyCode.Keypad1);
            HandleKey(KeyCode.Keypad2);
            HandleKey(KeyCode.Keypad3);
            HandleKey(KeyCode.Keypad4);
            HandleKey(KeyCode.Keypad5);
            HandleKey(KeyCode.Keypad6);
            HandleKey(KeyCode.Keypad7);
            HandleKey(KeyCode.Keypad8);

          HandleTouchUp();
        }

        private void HandleTouchUp()
        {
            if (Input.GetMouseButtonUp(0))
            {
                if (OnTouchUpEvent != null)
                {
                    // This local shadows the mousePos field. Input.mousePosition has z = 0, so the
                    // point is taken at zero depth from the camera.
                    Vector3 mousePos = GameCamera._camera.ScreenToWorldPoint(Input.mousePosition);

                    OnTouchUpEvent(mousePos);
                }
            }
        }

        /// <summary>
        /// A positive scroll value goes to the zoom-in event and a negative one goes to the
        /// zoom-out event, each with the axis value. With two or more touches where either of the
        /// first two moved, the finger distance in pixels goes to the zoom-out event; touches at
        /// (100,100) and (400,500) send 500.
        /// </summary>
        private void HandleZoom()
        {
            if (EventSystem.current.IsPointerOverGameObject()) return;

            if (Input.GetAxis("Mouse ScrollWheel") > 0)
            {
                OnTouchZoomPlusEvent(Input.GetAxis("Mouse ScrollWheel"));
            }
            else if (Input.GetAxis("Mouse ScrollWheel") < 0)
            {
                OnTouchZoomLessEvent(Input.GetAxis("Mouse ScrollWheel"));
            }

            //手机缩放

            if (Input.touchCount > 1 && (Input.GetTouch(0).phase == TouchPhase.Moved ||
                                         Input.GetTouch(1).phase == TouchPhase.Moved))
            {
                Touch touch1 = Input.GetTouch(0);
                Touch touch2 = Input.GetTouch(1);
                DoubleTouchCurrDis = Vector2.Distance(touch1.position, touch2.position);
                OnTouchZoomLessEvent(DoubleTouchCurrDis);
            }
        }

        /// <summary>
        /// 射线，用于检测点击的物体
        /// </summary>
        private void HandleRayCast()
        {
            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                mousePos = Input.mousePosition;
            }

            // A release counts as a click only if the pointer is on exactly the pixel recorded at
            // press time; a move of even one pixel drops it.
            if (Input.GetKeyUp(KeyCode.Mouse0) && mousePos == Input.mousePosition)
            {
                // Releases over UI are only logged and are never raycast into the scene.
                if (EventSystem.current.IsPointerOverGameObject())
                {
                    Debuger.Log(this, Color.green, "点击了{0}", EventSystem.current.transform);
                    return;
                }

                Vector3 pos = Input.mousePosition;

                RaycastHit[] hits = Physics.RaycastAll(GameCamera._camera.ScreenPointToRay(pos));
                // RaycastAll gives its hits in no set order; the nearest is the touched one.
                Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));

                if (hits.Length == 0)
                {
                    return;
                }

                HandleTouchObject(hits[0].transform.gameObject);
            }
        }

        private static void HandleTouchObject(GameObject go)
        {
            // With a null object or no subscriber, nothing happens, not even the log line.
            if (go == null || OnTouchObjectEvent == null)
            {
                return;
            }

            Debug.Log(string.Format("点击到了：{0}", go.name));

            OnTouchObjectEvent(go);
        }


        private void HandleKey(KeyCode key)
        {
            // Down is tested before held, so the press frame reports only Down; Now follows on
            // each later frame the key is held, and Up fires on the release frame. A key pressed
            // on frame 1, held through 3 and released on 4 gives Down, Now, Now, Up.
            if (Input.GetKeyDown(key))
            {
                HandleVKey(key, Enum_KeyboardStatus.Down);
            }
            else if (Input.GetKey(key))
            {
                HandleVKey(key, Enum_KeyboardStatus.Now);
            }
            else if (Input.GetKeyUp(key))
            {
                HandleVKey(key, Enum_KeyboardStatus.Up);
            }
        }

        private void HandleVKey(KeyCode vkey, Enum_KeyboardStatus status)
        {
            // The status is raised only when a subscriber exists; otherwise the key state is
            // dropped for that frame.
            if (OnKeyboardEvent != null)
            {
                OnKeyboardEvent(vkey, status);
            }
        }

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
        }

        private void OnDestroy()
        {
        }
    }
}
