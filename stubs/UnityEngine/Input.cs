// Stand-in for the Unity engine's input, screen and camera (not Unity): the host sets keys,
// touches, a click and the pointer for the next frame; the camera is a plain perspective view.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { Space, Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly List<Touch> touchList = new List<Touch>();
        /// <summary>This frame's click in GUI coordinates, until a button takes it.</summary>
        internal static Vector2? click;

        /// <summary>The pointer, origin at the bottom left.</summary>
        public static Vector3 mousePosition { get; internal set; }
        public static Touch[] touches => touchList.ToArray();
        public static int touchCount => touchList.Count;
        public static Touch GetTouch(int index) => touchList[index];
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        /// <summary>A key is held for one frame, so it goes down in that frame.</summary>
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        internal static void Clear()
        {
            keys.Clear();
            touchList.Clear();
            click = null;
        }
    }

    public static class Screen
    {
        public static int width => 800;
        public static int height => 600;
    }

    /// <summary>A perspective view along the object's forward, field of view 60° from top to bottom.</summary>
    public class Camera : Component
    {
        public float fieldOfView = 60;

        /// <summary>The active object tagged MainCamera that has a Camera.</summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>The camera-space direction through a screen point, 1 deep.</summary>
        Vector3 Through(Vector3 screen)
        {
            float half = (float)Math.Tan(fieldOfView * Math.PI / 360);
            return new Vector3((screen.x / Screen.width * 2 - 1) * half * Screen.width / Screen.height, (screen.y / Screen.height * 2 - 1) * half, 1);
        }

        /// <summary>The point screen.z in front of the camera under the screen point.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + transform.rotation * (Through(position) * position.z);

        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.rotation * Through(position));
    }
}
