// Stand-in for UnityEngine.UI and UnityEngine.EventSystems: texts, images, buttons, toggles and input
// fields keep their values and raise their events as Unity's do; nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite { get; set; }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
        public SpriteState spriteState { get; set; }

        public virtual void Select() => EventSystem.current.SetSelectedGameObject(gameObject);
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        private bool isOn_;
        private ToggleGroup group_;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public ToggleGroup group
        {
            get => group_;
            set
            {
                group_?.toggles.Remove(this);
                group_ = value;
                group_?.toggles.Add(this);
            }
        }

        public bool isOn
        {
            get => isOn_;
            set => Set(value, true);
        }

        public void SetIsOnWithoutNotify(bool value) => Set(value, false);

        private void Set(bool value, bool notify)
        {
            if (isOn_ == value) return;
            isOn_ = value;
            if (value && group_ != null)
            {
                foreach (var other in group_.toggles.Where(t => t != this && t.isOn_).ToList()) other.Set(false, notify);
            }
            if (notify) onValueChanged.Invoke(value);
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();

        /// <summary>
        /// allowSwitchOff is stored but never read, so the last toggle that is on can be switched
        /// off; Unity's group keeps it on when allowSwitchOff is false.
        /// </summary>
        public bool allowSwitchOff { get; set; }

        public void SetAllTogglesOff(bool sendCallback = true)
        {
            foreach (var t in toggles.ToList())
            {
                if (sendCallback) t.isOn = false; else t.SetIsOnWithoutNotify(false);
            }
        }

        public IEnumerable<Toggle> ActiveToggles() => toggles.Where(t => t.isOn);
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }

        public class SubmitEvent : UnityEvent<string> { }

        private string text_ = "";

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

        public Graphic placeholder { get; set; }

        public string text
        {
            get => text_;
            set
            {
                value = value ?? "";
                if (text_ == value) return;
                text_ = value;
                onValueChanged.Invoke(value);
            }
        }

        public void SetTextWithoutNotify(string value) => text_ = value ?? "";

        /// <summary>
        /// Focus here just means this field is the EventSystem's selected object; Unity's isFocused
        /// is true only while the field is actually being edited.
        /// </summary>
        public bool isFocused => EventSystem.current.currentSelectedGameObject == gameObject;

        public void ActivateInputField() => Select();
    }

    public class ScrollRect : MonoBehaviour
    {
        public float horizontalNormalizedPosition { get; set; }
    }

    public class GridLayoutGroup : MonoBehaviour { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        private static EventSystem current_;

        public static EventSystem current
        {
            get
            {
                // Unlike Unity, where current is null until an EventSystem exists, this stub
                // creates one on first use and keeps it across scene loads.
                if (current_ == null)
                {
                    var go = new GameObject("EventSystem");
                    DontDestroyOnLoad(go);
                    current_ = go.AddComponent<EventSystem>();
                }
                return current_;
            }
        }

        internal static void Reset() { current_ = null; }

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }

        public InputButton button { get; set; }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Switches to the scene at the end of the frame, as Unity does.</summary>
        public static void LoadScene(string sceneName) => Runtime.RequestScene(sceneName);

        public static Scene GetActiveScene() => new Scene { name = Runtime.ActiveScene };
    }
}
