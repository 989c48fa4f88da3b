// Stands in for the Unity engine: the UI, navigation, scene and event-system modules.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour { }
}

namespace UnityEngine.AI
{
    // No navmesh: an enabled agent steps straight toward its destination each frame.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        internal bool hasDestination;
        Vector3 target;
        public Vector3 destination { get { return target; } set { target = value; hasDestination = true; } }
        /// <summary>
        /// Warp always moves the transform and returns true here; Unity's agent returns false when
        /// the position cannot be placed on a navmesh.
        /// </summary>
        public bool Warp(Vector3 newPosition) { transform.position = newPosition; return true; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string active = "";
        internal static string pending;
        internal static readonly Dictionary<string, System.Action> builders = new Dictionary<string, System.Action>();
        public static Scene GetActiveScene() { return new Scene { name = active }; }
        public static void LoadScene(string sceneName) { pending = sceneName; }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();
        public GameObject currentSelectedGameObject { get; internal set; }
    }
}
