/*
 * Stand-ins for the parts of Unity's UI, event system and scene manager, and for TextMeshPro, that
 * the game's scripts call. Nothing is drawn: the host prints what they hold.
 */
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float alphaHitTestMinimumThreshold;
    }
}

namespace UnityEngine.EventSystems
{
    // The camera's raycaster: map objects take touches only on the layers in eventMask.
    public class Physics2DRaycaster : Behaviour
    {
        public LayerMask eventMask = -1;
    }
}

namespace UnityEngine.UIElements
{
    // The namespace is imported by the game; nothing in it is called.
    internal class unused { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene is loaded at the end of the frame.
        public static void LoadScene(string sceneName) => engine.next_scene = sceneName;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
        public int maxVisibleCharacters = 99999;
    }
}
