// Stand-in for Unity's UI, scene management and TextMeshPro members that src/ calls (not the engine).
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        float current;
        public float maxValue = 1;
        // Kept inside [0, maxValue], as Unity's slider does.
        public float value { get => current; set => current = System.Math.Max(0, System.Math.Min(maxValue, value)); }
        public float normalizedValue => maxValue == 0 ? 0 : current / maxValue;
    }

    public class Image : MonoBehaviour
    {
        public Color color;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        public Scene(string name) => this.name = name;
    }

    public static class SceneManager
    {
        static string active;
        public static void LoadScene(string sceneName) => active = sceneName;
        public static Scene GetActiveScene() => new Scene(active);
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}
