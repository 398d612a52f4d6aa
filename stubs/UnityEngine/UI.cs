// Stand-in for the Unity engine's UnityEngine.UI, UnityEngine.SceneManagement and
// UnityEngine.EventSystems: the members that the game's scripts call.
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
        /// The host's holds and touches land on the game view; its UI clicks go to the buttons.
        /// </summary>
        public bool IsPointerOverGameObject()
        {
            return false;
        }
    }
}
