// Stand-in for EasyTouch 5 (HedgehogTeam.EasyTouch): the EasyTouch component and its static gesture
// events, with the Gesture they hand over. The gestures themselves come from StandIn.Touches (the
// player's hands); an event fires only while an EasyTouch component is active in the scene.
using StandIn;
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public float deltaPinch;
        public GameObject pickedObject;
    }

    public class EasyTouch : MonoBehaviour
    {
        public delegate void TouchDownHandler(Gesture gesture);
        public delegate void SimpleTapHandler(Gesture gesture);
        public delegate void SwipeHandler(Gesture gesture);
        public delegate void PinchHandler(Gesture gesture);

        public static event TouchDownHandler On_TouchDown;
        public static event SimpleTapHandler On_SimpleTap;
        public static event SwipeHandler On_Swipe;
        public static event PinchHandler On_Pinch;

        static EasyTouch()
        {
            Player.OnReset += () => { On_TouchDown = null; On_SimpleTap = null; On_Swipe = null; On_Pinch = null; };
        }

        static bool Listening
        {
            get
            {
                EasyTouch et = FindObjectOfType<EasyTouch>();
                return et != null && et.isActiveAndEnabled;
            }
        }

        internal static void RaiseTouchDown(Gesture g) { if (Listening) On_TouchDown?.Invoke(g); }
        internal static void RaiseSimpleTap(Gesture g) { if (Listening) On_SimpleTap?.Invoke(g); }
        internal static void RaiseSwipe(Gesture g) { if (Listening) On_Swipe?.Invoke(g); }
        internal static void RaisePinch(Gesture g) { if (Listening) On_Pinch?.Invoke(g); }
    }
}
