// Stand-in for the Unity engine's UI and scene manager, and for Cinemachine: not the real ones.
// Nothing is drawn; a host reads what the scripts set.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The load happens at the start of the next frame, through Engine.buildScene.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
    }
}

namespace Cinemachine
{
    /// <summary>Stand-in for Cinemachine's virtual camera: a priority and nothing rendered.</summary>
    public class CinemachineVirtualCamera : UnityEngine.MonoBehaviour
    {
        public int Priority = 10;
    }
}
