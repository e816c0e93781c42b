// Stand-in for Unity's UI package (UnityEngine.UI, UnityEngine.EventSystems) and for TextMeshPro:
// the components keep what the scripts set on them; nothing is drawn.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float m_FillAmount = 1f;
        public Sprite sprite;
        public Color color = Color.white;

        /// <summary>Clamped to 0..1, as the engine does.</summary>
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

        public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        /// <summary>
        /// The flag is only stored: nothing here sends clicks or recolours the image when it
        /// changes, unlike Unity's Button.
        /// </summary>
        public bool interactable = true;
        public Image image { get { return GetComponent<Image>(); } }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }

    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
    }
}

namespace TMPro
{
    public class TextMeshPro : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }
}
