// Stand-in for UnityEngine.UI and UnityEngine.EventSystems: the state of images, texts, buttons,
// input fields, scroll views, layout groups, canvases and event triggers. Nothing is drawn; the host
// reads this state to print the screen and to tap.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Canvas : Behaviour { public int sortingOrder; }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
        Material mat;
        public Material material { get => mat ?? (mat = new Material()); set => mat = value; }
    }

    public class Text : Graphic { public string text = ""; }

    public class Selectable : MonoBehaviour
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }
        public bool interactable = true;
        public Transition transition = Transition.ColorTint;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        public string text = "";
        public SubmitEvent onEndEdit = new SubmitEvent();
    }

    /// <summary>
    /// A vertical scroll view: a touch that begins on it while its canvas group blocks raycasts drags
    /// content (a child) with the finger, clamped so that no gap opens above or below the content.
    /// </summary>
    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        bool dragging;
        float lastY;

        public void StopMovement() => dragging = false;

        void Update()
        {
            if (content == null || Input.touchCount == 0) return;
            Touch touch = Input.GetTouch(0);
            Vector3 world = Camera.main.ScreenToWorldPoint(touch.position);
            if (touch.phase == TouchPhase.Began) dragging = Contains(world);
            else if (touch.phase == TouchPhase.Moved && dragging) Move(world.y - lastY);
            else if (touch.phase != TouchPhase.Stationary) dragging = false;
            lastY = world.y;
        }

        bool Contains(Vector3 world)
        {
            var group = GetComponent<CanvasGroup>();
            var view = GetComponent<RectTransform>();
            Vector3 scale = view.lossyScale;
            if ((group != null && !group.blocksRaycasts) || scale.x == 0 || scale.y == 0) return false;
            Rect r = view.rect;
            float x = (world.x - view.position.x) / scale.x, y = (world.y - view.position.y) / scale.y;
            return x >= r.x && x <= r.x + r.width && y >= r.y && y <= r.y + r.height;
        }

        void Move(float worldDelta)
        {
            Rect view = GetComponent<RectTransform>().rect, c = content.rect;
            float d = worldDelta / transform.lossyScale.y;
            float bottom = content.localPosition.y + c.y, top = bottom + c.height;
            if (bottom + d > view.y) d = view.y - bottom;
            if (top + d < view.y + view.height) d = view.y + view.height - top;
            content.anchoredPosition3D += new Vector3(0, d, 0);
        }
    }

    /// <summary>
    /// Places the active children in rows of constraintCount cells (a fixed column count), in sibling
    /// order from the top left, each frame.
    /// </summary>
    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;
        public int constraintCount = 1;

        void Update()
        {
            int i = 0;
            foreach (Transform child in transform)
            {
                if (!child.gameObject.activeSelf) continue;
                var rt = child.GetComponent<RectTransform>();
                rt.anchorMin = rt.anchorMax = new Vector2(0, 1);
                rt.sizeDelta = cellSize;
                rt.anchoredPosition = new Vector2(i % constraintCount * (cellSize.x + spacing.x) + cellSize.x * rt.pivot.x,
                    -(i / constraintCount) * (cellSize.y + spacing.y) - cellSize.y * (1 - rt.pivot.y));
                i++;
            }
        }
    }

    /// <summary>
    /// Unity's fitter resizes its rect to match the ratio; this one only holds the settings and
    /// changes no size.
    /// </summary>
    public class AspectRatioFitter : MonoBehaviour
    {
        public enum AspectMode { None, WidthControlsHeight, HeightControlsWidth, FitInParent, EnvelopeParent }
        public AspectMode aspectMode;
        public float aspectRatio = 1;
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }
        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }
        public List<Entry> triggers = new List<Entry>();
    }
}
