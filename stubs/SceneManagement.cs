// Stand-in for the Unity engine's scene list (UnityEngine.SceneManagement).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The builder of each scene, by build order; the example adds them.</summary>
        public static readonly List<Action> scenes = new List<Action>();
    }
}
