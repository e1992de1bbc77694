// Stand-in for Unity's runtime services: Time, Input (the state the host's part sets for each
// frame), Camera, Screen, Application, Debug, scenes and the event system's pointer check.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The frame's length times timeScale.</summary>
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode
    {
        None, Space, Escape, UpArrow, C, Z, LeftControl, RightControl
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public int fingerId { get; set; }
    }

    /// <summary>Keys, buttons, clicks and touches hold for the one frame they are sent in; axes stay set.</summary>
    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static FrameInput next = new FrameInput();
        static FrameInput current = new FrameInput();

        internal sealed class FrameInput
        {
            public readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
            public readonly HashSet<string> buttons = new HashSet<string>();
            public readonly bool[] mouseDown = new bool[3];
            public readonly bool[] mouseUp = new bool[3];
            public Touch[] touches = new Touch[0];
        }

        internal static void BeginFrame()
        {
            current = next;
            next = new FrameInput();
        }

        internal static void EndFrame()
        {
            current = new FrameInput();
        }

        public static Vector3 mousePosition { get; internal set; }

        public static bool anyKeyDown
        {
            get { return current.keys.Count > 0 || current.buttons.Count > 0 || current.mouseDown.Any(down => down); }
        }

        /// <summary>
        /// GetKey here is true only in the frame a key is sent, the same as GetKeyDown; in Unity it
        /// stays true for every frame the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return current.keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return current.keys.Contains(key); }

        /// <summary>Names as the engine writes them: "up" or a key's name.</summary>
        public static bool GetKeyDown(string name)
        {
            string arrow = name == "up" ? "Arrow" : "";
            return GetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), name + arrow, true));
        }

        public static bool GetButtonDown(string buttonName) { return current.buttons.Contains(buttonName); }

        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static bool GetMouseButtonDown(int button) { return current.mouseDown[button]; }
        public static bool GetMouseButtonUp(int button) { return current.mouseUp[button]; }

        public static int touchCount
        {
            get { return current.touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return current.touches[index];
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1920 × 1080 here, while Unity reports the current window's size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                return Host.Live().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
                    .SelectMany(g => g.components.OfType<Camera>()).FirstOrDefault(c => c.enabled);
            }
        }

        /// <summary>Orthographic: the screen's centre is the camera's position and half its height spans orthographicSize.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Unlike Unity, this ignores the camera's rotation and viewport rect and uses the
            // fixed Screen size above.
            float unit = orthographicSize / (Screen.height / 2f);
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - Screen.width / 2f) * unit,
                centre.y + (position.y - Screen.height / 2f) * unit, centre.z + position.z);
        }
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get { return Host.PersistentDataPath; }
        }

        public static void OpenURL(string url)
        {
            // This only logs and records the URL; Unity opens it.
            Debug.Log("OpenURL " + url);
            Host.LastOpenedURL = url;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    /// <summary>A load takes effect at the start of the next frame.</summary>
    public static class SceneManager
    {
        public static int sceneCountInBuildSettings
        {
            get { return Host.scenes.Count; }
        }

        public static Scene GetActiveScene()
        {
            int index = Host.activeScene;
            return new Scene { buildIndex = index, name = index < Host.scenes.Count ? Host.scenes[index].Key : "" };
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Host.scenes.Count)
            {
                throw new ArgumentException("Scene " + sceneBuildIndex + " is not in the build");
            }
            Host.pendingScene = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            int index = Host.scenes.FindIndex(s => s.Key == sceneName);
            if (index < 0)
            {
                throw new ArgumentException("Scene '" + sceneName + "' is not in the build");
            }
            LoadScene(index);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        public bool IsPointerOverGameObject()
        {
            return Host.PointerOverUI;
        }

        /// <summary>
        /// pointerId is ignored here and one shared flag is returned, while Unity checks only the
        /// given pointer.
        /// </summary>
        public bool IsPointerOverGameObject(int pointerId)
        {
            return Host.PointerOverUI;
        }
    }
}
