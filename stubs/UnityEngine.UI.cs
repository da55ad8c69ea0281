// Stand-in for Unity's UI (UnityEngine.UI), events (UnityEngine.Events) and pointer handlers
// (UnityEngine.EventSystems): only what src/ uses. UI positions are screen pixels.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Imitates Unity's UI, event and pointer-handler types with only their fields and listeners.
    /// </summary>
    public delegate void UnityAction();

    public class UnityEvent
    {
        internal List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke()
        {
            // A listener whose target is a destroyed object is not called.
            foreach (UnityAction a in listeners.ToArray())
                if (!(a.Target is UnityEngine.Object o) || o != null) Engine.Guard(() => a());
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
        /// <summary>
        /// Copies every listener to the clone, unlike Unity's Instantiate, which keeps only
        /// listeners set in the editor.
        /// </summary>
        internal override void OnCloned() { onClick = new Events.UnityEvent { listeners = new List<Events.UnityAction>(onClick.listeners) }; }
    }
}
