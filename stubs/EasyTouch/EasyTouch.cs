// Stand-in for EasyTouch (HedgehogTeam.EasyTouch), touch gestures: the swipe events and Gesture
// that the scripts use, raised by the host's Swipe call for one whole swipe.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        public EasyTouch.SwipeDirection swipe;
        public Vector2 position;

        /// <summary>The touch point in the world at depth z, seen through the main camera.</summary>
        public Vector3 GetTouchToWorldPoint(float z)
        {
            Camera cam = Camera.main;
            Vector3 c = cam == null ? Vector3.zero : cam.transform.position;
            float unitsPerPixel = cam == null ? 0.01f : 2f * cam.orthographicSize / Screen.height;
            return new Vector3(c.x + (position.x - Screen.width / 2f) * unitsPerPixel, c.y + (position.y - Screen.height / 2f) * unitsPerPixel, z);
        }

        public float GetSwipeOrDragAngle()
        {
            switch (swipe)
            {
                case EasyTouch.SwipeDirection.Up: return 90f;
                case EasyTouch.SwipeDirection.Down: return -90f;
                case EasyTouch.SwipeDirection.Left: return 180f;
                default: return 0f;
            }
        }
    }

    public class EasyTouch
    {
        public enum SwipeDirection { None, Left, Right, Up, Down, UpLeft, UpRight, DownLeft, DownRight, Other, All }
        public delegate void SwipeStartHandler(Gesture gesture);
        public delegate void SwipeHandler(Gesture gesture);
        public delegate void SwipeEndHandler(Gesture gesture);
        public static event SwipeStartHandler On_SwipeStart;
        public static event SwipeHandler On_Swipe;
        public static event SwipeEndHandler On_SwipeEnd;

        /// <summary>For the host: one swipe across the middle of the screen, start to end.</summary>
        public static void Swipe(SwipeDirection direction)
        {
            var g = new Gesture { swipe = direction, position = new Vector2(Screen.width / 2f, Screen.height / 2f) };
            Raise(On_SwipeStart, g);
            Raise(On_Swipe, g);
            Raise(On_SwipeEnd, g);
        }

        /// <summary>Each handler runs as Unity runs a script: an exception is logged and play goes on.</summary>
        static void Raise(System.Delegate handlers, Gesture g)
        {
            if (handlers == null) return;
            foreach (System.Delegate d in handlers.GetInvocationList()) Engine.Invoke(d.Target, d.Method, g);
        }
    }
}
