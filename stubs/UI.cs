// Stand-in for the Unity engine's UI and scene management (not the engine), with only the members that
// src/ and the example call.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Color color = Color.white;
    }

    /// <summary>The value is kept between minValue and maxValue.</summary>
    public class Slider : Component
    {
        float min, max = 1, current;
        public Transform fillRect;

        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { get => max; set { max = value; this.value = current; } }
        public float value { get => current; set => current = value < min ? min : value > max ? max : value; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    /// <summary>A load happens at the end of the frame, from the builders the host registered.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
    }
}
