// Engine stand-in (Unity): UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems as the scripts use them.
// Components keep the state set on them; events call their listeners (the inspector's persistent calls first).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>A call wired in the inspector: a method of a target object, with an optional literal argument.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string method;
        public string argument;
        internal void Invoke(object eventArg)
        {
            if (target == null) return;
            var m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(x => x.Name == method && x.GetParameters().Length <= 1)
                .OrderBy(x => argument != null || eventArg != null ? -x.GetParameters().Length : x.GetParameters().Length).FirstOrDefault()
                ?? throw new MissingMethodException(target.GetType().Name, method);
            var ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
                args = new[] { argument != null ? System.Convert.ChangeType(argument, ps[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture)
                    : ps[0].ParameterType.IsInstanceOfType(eventArg) ? eventArg : null };
            EngineHost.Safe(() => m.Invoke(target, args));
        }
    }

    public abstract class UnityEventBase
    {
        public List<PersistentCall> calls = new List<PersistentCall>();
        internal void AddPersistent(PersistentCall c) => calls.Add(c);
        protected void InvokePersistent(object arg) { foreach (var c in calls.ToList()) c.Invoke(arg); }
    }
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => (listeners ??= new List<UnityAction>()).Add(call);
        public void RemoveListener(UnityAction call) => listeners?.Remove(call);
        public void Invoke()
        {
            InvokePersistent(null);
            foreach (var l in (listeners ?? new List<UnityAction>()).ToList()) EngineHost.Safe(() => l());
        }
    }
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => (listeners ??= new List<UnityAction<T0>>()).Add(call);
        public void Invoke(T0 arg)
        {
            InvokePersistent(arg);
            foreach (var l in (listeners ?? new List<UnityAction<T0>>()).ToList()) EngineHost.Safe(() => l(arg));
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class BaseEventData { }
    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }
        public GameObject pointerPress { get; set; }
    }
    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, Drop, BeginDrag, EndDrag }

    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IPointerExitHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [Serializable] public class TriggerEvent : Events.UnityEvent<BaseEventData> { }
        [Serializable] public class Entry { public EventTriggerType eventID = EventTriggerType.PointerClick; public TriggerEvent callback = new TriggerEvent(); }
        [SerializeField] List<Entry> delegates = new List<Entry>();
        public List<Entry> triggers { get => delegates; set => delegates = value; }
        void Execute(EventTriggerType id, BaseEventData data) { foreach (var e in delegates.ToList()) if (e.eventID == id) e.callback.Invoke(data); }
        public void OnPointerDown(PointerEventData d) => Execute(EventTriggerType.PointerDown, d);
        public void OnPointerUp(PointerEventData d) => Execute(EventTriggerType.PointerUp, d);
        public void OnPointerClick(PointerEventData d) => Execute(EventTriggerType.PointerClick, d);
        public void OnPointerExit(PointerEventData d) => Execute(EventTriggerType.PointerExit, d);
        public void OnBeginDrag(PointerEventData d) => Execute(EventTriggerType.BeginDrag, d);
        public void OnDrag(PointerEventData d) => Execute(EventTriggerType.Drag, d);
        public void OnEndDrag(PointerEventData d) => Execute(EventTriggerType.EndDrag, d);
    }

    public class EventSystem : MonoBehaviour
    {
        static EventSystem fallback;
        public static EventSystem current
        {
            get { if (fallback == null) fallback = new GameObject("EventSystem", true).AddComponent<EventSystem>(); return fallback; }
            set => fallback = value;
        }
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject g) => currentSelectedGameObject = g;
    }
}

namespace UnityEngine.UI
{
    public class UIBehaviour : MonoBehaviour { }
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform => transform as RectTransform ?? (RectTransform)gameObject.AddComponent(typeof(RectTransform));
    }
    public abstract class MaskableGraphic : Graphic { }
    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }
    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
    }
    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        /// <summary>Whether a pointer press reaches it now.</summary>
        public bool IsInteractable() => interactable && isActiveAndEnabled;
    }
    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : Events.UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
        public void OnPointerClick(PointerEventData eventData) { if (IsInteractable()) m_OnClick.Invoke(); }
    }
    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : Events.UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] bool m_IsOn;
        public bool isOn { get => m_IsOn; set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); } }
    }
    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : Events.UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0, maxValue = 1;
        [SerializeField] float m_Value;
        public float value
        {
            get => m_Value;
            set { var v = Mathf.Clamp(value, minValue, maxValue); if (m_Value == v) return; m_Value = v; onValueChanged.Invoke(v); }
        }
    }
    public class InputField : Selectable
    {
        [SerializeField] string m_Text = "";
        public string text { get => m_Text; set => m_Text = value ?? ""; }
    }
    public class ScrollRect : UIBehaviour { }
}
