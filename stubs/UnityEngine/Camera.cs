// Stand-in for the Unity engine: an orthographic camera looking along +z, the screen, input and
// time, with only the members that src/ and the start call. The start sets the input for each
// frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Component
    {
        public float orthographicSize = 5;

        /// <summary>The camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
                return g == null ? null : g.GetComponent<Camera>();
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 v)
        {
            return ViewportToWorldPoint(new Vector3(v.x / Screen.width, v.y / Screen.height, v.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 v)
        {
            Vector3 c = transform.position;
            float vx = (v.x - c.x) / (2 * orthographicSize * aspect) + 0.5f;
            float vy = (v.y - c.y) / (2 * orthographicSize) + 0.5f;
            return new Vector3(vx * Screen.width, vy * Screen.height, v.z - c.z);
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 720;
        public static int height { get; private set; } = 1280;

        /// <summary>
        /// Takes effect at once and ignores fullscreen, whereas Unity applies a resolution change
        /// only after the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Mouse button 0 and keys; the start sets them before each frame.</summary>
    public static class Input
    {
        static bool held, wasHeld;
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }

        /// <summary>
        /// Always empty here, unlike Unity, which lists the fingers touching the screen.
        /// </summary>
        public static Touch[] touches { get { return new Touch[0]; } }

        /// <summary>Holds or releases mouse button 0 from the next frame on.</summary>
        public static void SetMouseButton(bool pressed)
        {
            held = pressed;
        }

        /// <summary>Presses the key for the next frame.</summary>
        public static void SetKeyDown(KeyCode key)
        {
            keysDown.Add(key);
        }

        public static bool GetMouseButton(int button)
        {
            // Only button 0 can be held; unlike Unity, buttons 1 and 2 always read false.
            return button == 0 && held;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && held && !wasHeld;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !held && wasHeld;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        internal static void EndFrame()
        {
            wasHeld = held;
            keysDown.Clear();
        }

        internal static void Reset()
        {
            held = wasHeld = false;
            keysDown.Clear();
            mousePosition = new Vector3(0, 0, 0);
        }
    }
}
