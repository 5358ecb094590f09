// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems) and for
// UnityEngine.SocialPlatforms: the components and event interfaces the game names, as plain data.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public bool horizontal = true, vertical = true;
        /// <summary>
        /// Only a stored number in this stub: setting it moves nothing, unlike Unity's ScrollRect,
        /// where setting it repositions the content.
        /// </summary>
        public float horizontalNormalizedPosition;
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public RectOffset padding = new RectOffset();
        public Vector2 cellSize;
    }

    public class CanvasScaler : MonoBehaviour
    {
        public float matchWidthOrHeight;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { foreach (var c in calls.ToArray()) c(); }
        /// <summary>
        /// Counts the listeners added with AddListener, unlike Unity, where this counts only
        /// listeners saved with the event and never runtime ones.
        /// </summary>
        public int GetPersistentEventCount() { return calls.Count; }
        public string GetPersistentMethodName(int index) { return calls[index].Method.Name; }
        public Object GetPersistentTarget(int index) { return calls[index].Target as Object; }

        // A copy whose calls target the copies of the original's objects.
        internal UnityEvent Remap(Dictionary<Object, Object> map)
        {
            var e = (UnityEvent)MemberwiseClone();
            e.calls = calls.Select(c => c.Target is Object t && map.TryGetValue(t, out Object n) ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), n, c.Method) : c).ToList();
            return e;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser { }
}
