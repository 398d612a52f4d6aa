// Stand-in for the Unity engine's UnityEngine.UI, UnityEngine.SceneManagement and
// UnityEngine.EventSystems: the members that the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// At the end of the frame, destroys all but the objects kept on load and builds the scene
        /// that the host registered under that name.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Component
    {
        /// <summary>
        /// Set by the host when it builds a scene with an event system.
        /// </summary>
        public static EventSystem current { get; set; }

        /// <summary>
        /// The pointers over a UI element: -1 is the mouse, others are finger ids. The host's holds
        /// and touches land on the game view, and its UI clicks go to the buttons, so it adds none.
        /// </summary>
        public readonly HashSet<int> pointersOverUI = new HashSet<int>();

        public bool IsPointerOverGameObject()
        {
            return IsPointerOverGameObject(-1);
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return pointersOverUI.Contains(pointerId);
        }
    }
}
