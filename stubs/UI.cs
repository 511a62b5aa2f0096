// Stand-in for Unity's UI, EventSystems and TextMeshPro: Text, Image, Button, ColorBlock,
// CanvasGroup, RectTransform (no rotation or scale), EventSystem, pointer clicks, TextMeshPro
// texts and input validators keep their state; nothing is drawn.
using System;

namespace UnityEngine
{
    public enum FontStyle { Normal, Bold }

    public class RectTransform : Component
    {
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);
        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// The rectangle's world position is subtracted and the result is always true, with the
        /// camera, pivot and scale ignored. Unity projects the point through the camera onto the
        /// rectangle's plane and returns false when that fails.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 p = rect.transform.position;
            localPoint = new Vector2(screenPoint.x - p.x, screenPoint.y - p.y);
            return true;
        }
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera);
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        /// <summary>
        /// A separate RectTransform component is added when none is found. In Unity the
        /// RectTransform takes the place of the object's Transform, so it is always present.
        /// </summary>
        public RectTransform rectTransform { get { return GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>(); } }
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
        public FontStyle fontStyle;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor;
        public static ColorBlock defaultColorBlock
        {
            get
            {
                return new ColorBlock
                {
                    normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f, 1f),
                    pressedColor = new Color(0.78f, 0.78f, 0.78f, 1f)
                };
            }
        }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public ColorBlock colors = ColorBlock.defaultColorBlock;
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Button : Selectable { }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get { return Object.FindObjectOfType<EventSystem>(); } }
    }

    public class BaseInputModule : UIBehaviour { }

    public class StandaloneInputModule : BaseInputModule
    {
        public bool forceModuleActive;
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.MonoBehaviour
    {
        public string text = "";
        public float fontSize = 36f;
        public UnityEngine.Color color = UnityEngine.Color.white;
        public float alpha { get { return color.a; } set { color.a = value; } }
    }

    public class TextMeshPro : TMP_Text { }

    public class TextMeshProUGUI : TMP_Text { }

    public abstract class TMP_InputValidator : UnityEngine.ScriptableObject
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
