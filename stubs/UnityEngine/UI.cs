// Stand-in for Unity's UI (UnityEngine.UI), its pointer events (UnityEngine.EventSystems) and
// UnityEvent (UnityEngine.Events): only the members the game calls. Nothing is drawn; the widgets
// keep their values, and pointer events go to the topmost graphic under the pointer.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
    }

    public class PointerEventData { }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }

    /// <summary>
    /// A static class here, unlike Unity, where EventSystem is a component on a GameObject.
    /// </summary>
    public static class EventSystem
    {
        static GameObject hover;

        /// <summary>Down when the button goes down, enter when the pointer moves onto a new object.</summary>
        internal static void Dispatch()
        {
            GameObject target = Raycast(Input.mousePosition);
            var data = new PointerEventData();
            if (target != hover)
            {
                hover = target;
                if (target) Execute<IPointerEnterHandler>(target, h => h.OnPointerEnter(data));
            }
            if (target && Input.GetMouseButtonDown(0)) Execute<IPointerDownHandler>(target, h => h.OnPointerDown(data));
        }

        /// <summary>The topmost graphic under the point: the last one in hierarchy order.</summary>
        static GameObject Raycast(Vector2 p)
        {
            GameObject hit = null;
            foreach (var root in Engine.roots.ToList())
                foreach (var g in root.GetComponentsInChildren<UI.Graphic>())
                {
                    Vector3 c = g.transform.position, s = g.transform.lossyScale;
                    Vector2 size = g.rectTransform.sizeDelta;
                    if (g.raycastTarget && Math.Abs(p.x - c.x) <= size.x * Math.Abs(s.x) / 2 && Math.Abs(p.y - c.y) <= size.y * Math.Abs(s.y) / 2)
                        hit = g.gameObject;
                }
            return hit;
        }

        static void Execute<T>(GameObject go, Action<T> call)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                T[] handlers = t.GetComponents<T>();
                foreach (T h in handlers) call(h);
                if (handlers.Length > 0) return;
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
        internal UnityEvent Copy() { var e = new UnityEvent(); e.listeners.AddRange(listeners); return e; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform => (RectTransform)transform;
        /// <summary>
        /// Does nothing here, unlike Unity, which marks the graphic's vertices for rebuild.
        /// </summary>
        public void SetVerticesDirty() { }
    }

    public class Image : Graphic
    {
        /// <summary>
        /// Only two values here, so Tiled is 1, unlike Unity, where Sliced comes before it and
        /// Tiled is 2.
        /// </summary>
        public enum Type { Simple, Tiled }
        public Sprite sprite;
        public Type type;
        public float fillAmount = 1;
        public void SetNativeSize() { if (sprite) rectTransform.sizeDelta = sprite.rect.size; }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Slider : UIBehaviour
    {
        float v;
        public Events.UnityEvent onValueChanged = new Events.UnityEvent();
        /// <summary>
        /// Clamped to 0 to 1 here, unlike Unity, which clamps to minValue and maxValue; listeners
        /// get no value, unlike Unity's onValueChanged.
        /// </summary>
        public float value { get => v; set { float n = Math.Clamp(value, 0, 1); if (n == v) return; v = n; onValueChanged.Invoke(); } }
    }

    public class InputField : UIBehaviour
    {
        public string text = "";
    }

    public class Button : UIBehaviour
    {
        public bool interactable = true;
    }

    public class GridLayoutGroup : UIBehaviour
    {
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;
    }
}
