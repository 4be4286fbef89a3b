// Part of the EasyTouch stand-in: the player's fingers on the screen. Each call is one whole gesture,
// raised at once as EasyTouch's events; the pointer (Input.mousePosition) goes to where the finger is.
using HedgehogTeam.EasyTouch;
using UnityEngine;

namespace StandIn
{
    public static class Touches
    {
        /// <summary>A finger touches that screen point and lifts: On_TouchDown, then On_SimpleTap.</summary>
        public static void Tap(Vector2 screenPosition)
        {
            Input.mousePosition = screenPosition;
            Gesture g = At(screenPosition, Vector2.zero);
            EasyTouch.RaiseTouchDown(g);
            EasyTouch.RaiseSimpleTap(g);
        }

        /// <summary>A finger goes down at `from` and moves by `delta`: On_TouchDown at `from`, then On_Swipe at from + delta.</summary>
        public static void Swipe(Vector2 from, Vector2 delta)
        {
            Input.mousePosition = from;
            EasyTouch.RaiseTouchDown(At(from, Vector2.zero));
            Input.mousePosition = from + delta;
            EasyTouch.RaiseSwipe(At(from + delta, delta));
        }

        /// <summary>Two fingers move apart (delta &gt; 0) or together (delta &lt; 0) by delta pixels: On_Pinch.</summary>
        public static void Pinch(float delta)
        {
            var centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
            Gesture g = At(centre, Vector2.zero);
            g.deltaPinch = delta;
            EasyTouch.RaisePinch(g);
        }

        /// <summary>A gesture at that point; pickedObject is the first collider that a ray from the main camera hits there.</summary>
        static Gesture At(Vector2 position, Vector2 delta)
        {
            Camera cam = Camera.main;
            RaycastHit[] hits = cam == null ? new RaycastHit[0] : Physics.RaycastAll(cam.ScreenPointToRay(position));
            return new Gesture { position = position, deltaPosition = delta, pickedObject = hits.Length > 0 ? hits[0].collider.gameObject : null };
        }
    }
}
