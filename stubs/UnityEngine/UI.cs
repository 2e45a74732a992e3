// Stand-in for the Unity engine: the UI parts the game's scripts touch, and the event system, which
// has no raycasters here, so nothing on screen is ever under the pointer.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0, 1); }
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }
        public GameObject currentSelectedGameObject => null;

        void OnEnable() => current = this;
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) => raycastResults.Clear();
    }

    public class PointerEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult { }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Named only by a using directive.</summary>
    public static class SceneManager { }
}

namespace UnityEngine.Serialization
{
    /// <summary>Named only by a using directive.</summary>
    public class FormerlySerializedAsAttribute : System.Attribute { }
}
