// Stand-in for the Unity engine's UI controls (UnityEngine.UI): Selectable, Button, Toggle, Slider,
// Scrollbar, ScrollRect, InputField and Dropdown. They keep their state and raise their events when
// their values change or their handlers are called; no pointer device drives them here.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
        public Color disabledColor { get; set; }
        public float colorMultiplier { get; set; }
        public float fadeDuration { get; set; }

        public static ColorBlock defaultColorBlock
        {
            get
            {
                return new ColorBlock
                {
                    normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f), pressedColor = new Color(0.78f, 0.78f, 0.78f),
                    disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f), colorMultiplier = 1f, fadeDuration = 0.1f
                };
            }
        }
    }

    [Serializable]
    public class SpriteState
    {
        public Sprite highlightedSprite { get; set; }
        public Sprite pressedSprite { get; set; }
        public Sprite disabledSprite { get; set; }
    }

    [Serializable]
    public struct Navigation
    {
        [Flags]
        public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }

        public Mode mode { get; set; }
        public static Navigation defaultNavigation { get { return new Navigation { mode = Mode.Automatic }; } }
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        public enum Transition { None = 0, ColorTint = 1, SpriteSwap = 2, Animation = 3 }

        private bool interactableField = true;

        public static List<Selectable> allSelectables { get { return new List<Selectable>(FindObjectsOfType<Selectable>()); } }

        public Navigation navigation { get; set; } = Navigation.defaultNavigation;
        public Transition transition { get; set; } = Transition.ColorTint;
        public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;
        public SpriteState spriteState { get; set; } = new SpriteState();
        public Graphic targetGraphic { get; set; }
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
        public Animator animator { get { return GetComponent<Animator>(); } }

        public bool interactable
        {
            get { return interactableField; }
            set { interactableField = value; }
        }

        public virtual bool IsInteractable()
        {
            if (!interactableField) return false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                var g = t.GetComponent<CanvasGroup>();
                if (g != null && g.enabled && !g.interactable) return false;
                if (g != null && g.ignoreParentGroups) break;
            }
            return true;
        }

        /// <summary>
        /// True from pointer down to pointer up even after the pointer leaves; Unity's also needs
        /// the pointer inside and the object active.
        /// </summary>
        protected bool IsPressed() { return pressed; }

        private bool pressed;

        public virtual void Select()
        {
            if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject);
        }

        /// <summary>
        /// Any button presses here and nothing is selected; Unity reacts only to the left button
        /// and also selects the object when navigation is not None.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData) { if (IsInteractable()) pressed = true; }
        public virtual void OnPointerUp(PointerEventData eventData) { pressed = false; }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }
        /// <summary>
        /// Empty, so colors, sprite swaps and animation triggers are never applied on state
        /// changes, unlike Unity.
        /// </summary>
        protected virtual void DoStateTransition(int state, bool instant) { }
        protected virtual void InstantClearState() { pressed = false; }
    }

    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        private ButtonClickedEvent clicked = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return clicked; } set { clicked = value; } }

        private void Press()
        {
            if (!IsActive() || !IsInteractable()) return;
            clicked.Invoke();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            Press();
        }

        public virtual void OnSubmit(BaseEventData eventData) { Press(); }
    }

    public class ToggleGroup : UIBehaviour
    {
        private readonly List<Toggle> toggles = new List<Toggle>();

        /// <summary>
        /// Never read here, so the only toggle on in a group can be switched off, which Unity
        /// refuses while this is false.
        /// </summary>
        public bool allowSwitchOff { get; set; }

        internal void Register(Toggle t) { if (!toggles.Contains(t)) toggles.Add(t); }

        internal void Unregister(Toggle t) { toggles.Remove(t); }

        /// <summary>
        /// A toggle outside the group passes without error here; Unity throws ArgumentException.
        /// </summary>
        public void NotifyToggleOn(Toggle toggle)
        {
            foreach (var t in toggles.ToArray())
                if (t != toggle) t.isOn = false;
        }

        public bool AnyTogglesOn() { return toggles.Exists(t => t.isOn); }

        public IEnumerable<Toggle> ActiveToggles() { return toggles.FindAll(t => t.isOn); }

        public void SetAllTogglesOff() { foreach (var t in toggles.ToArray()) t.isOn = false; }
    }

    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public enum ToggleTransition { None = 0, Fade = 1 }

        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        private bool isOnField;
        private ToggleGroup groupField;

        public ToggleTransition toggleTransition { get; set; } = ToggleTransition.Fade;
        public Graphic graphic { get; set; }
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public ToggleGroup group
        {
            get { return groupField; }
            set
            {
                if (groupField != null) groupField.Unregister(this);
                groupField = value;
                if (groupField != null) groupField.Register(this);
            }
        }

        public bool isOn
        {
            get { return isOnField; }
            set { Set(value, true); }
        }

        private void Set(bool value, bool sendCallback)
        {
            if (isOnField == value) return;
            isOnField = value;
            if (groupField != null && value && IsActive()) groupField.NotifyToggleOn(this);
            // The alpha jumps at once whatever toggleTransition says; Unity fades it with
            // CrossFadeAlpha when it is Fade.
            if (graphic != null) graphic.canvasRenderer.SetAlpha(value ? 1f : 0f);
            if (sendCallback) onValueChanged.Invoke(value);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable()) isOn = !isOn;
        }

        public virtual void OnSubmit(BaseEventData eventData) { if (IsActive() && IsInteractable()) isOn = !isOn; }
    }

    public class Slider : Selectable
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        private float valueField;

        public Direction direction { get; set; }
        /// <summary>
        /// Changing minValue or maxValue does not re-clamp the stored value here, unlike Unity, and
        /// fillRect and handleRect are never moved.
        /// </summary>
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;
        public bool wholeNumbers { get; set; }
        public RectTransform fillRect { get; set; }
        public RectTransform handleRect { get; set; }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public virtual float value
        {
            get { return wholeNumbers ? Mathf.Round(valueField) : valueField; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers) v = Mathf.Round(v);
                if (valueField == v) return;
                valueField = v;
                onValueChanged.Invoke(v);
            }
        }

        public float normalizedValue
        {
            get { return Mathf.Approximately(minValue, maxValue) ? 0f : Mathf.InverseLerp(minValue, maxValue, value); }
            set { this.value = Mathf.Lerp(minValue, maxValue, value); }
        }
    }

    public class Scrollbar : Selectable
    {
        [Serializable]
        public class ScrollEvent : UnityEvent<float> { }

        private float valueField;

        public float size { get; set; } = 0.2f;
        /// <summary>
        /// Never applied: Unity snaps value to this many steps when it is above 1, while here value
        /// stays continuous.
        /// </summary>
        public int numberOfSteps { get; set; }
        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();

        public float value
        {
            get { return valueField; }
            set
            {
                float v = Mathf.Clamp01(value);
                if (valueField == v) return;
                valueField = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler, IDragHandler, IScrollHandler, ILayoutGroup
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }

        public enum ScrollbarVisibility { Permanent, AutoHide, AutoHideAndExpandViewport }

        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        // Inspector references, serialized as the engine's own fields are, so that a blank prefab's
        // ScrollRect holds blank ones.
        [SerializeField] private RectTransform m_Content;
        [SerializeField] private RectTransform m_Viewport;
        [SerializeField] private Scrollbar m_VerticalScrollbar;

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public MovementType movementType { get; set; } = MovementType.Elastic;
        public float elasticity { get; set; } = 0.1f;
        public bool inertia { get; set; } = true;
        public float decelerationRate { get; set; } = 0.135f;
        public float scrollSensitivity { get; set; } = 1f;
        public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }
        public Scrollbar horizontalScrollbar { get; set; }
        public Scrollbar verticalScrollbar { get { return m_VerticalScrollbar; } set { m_VerticalScrollbar = value; } }
        public ScrollbarVisibility horizontalScrollbarVisibility { get; set; }
        public ScrollbarVisibility verticalScrollbarVisibility { get; set; }
        public float horizontalScrollbarSpacing { get; set; }
        public float verticalScrollbarSpacing { get; set; }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
        public Vector2 velocity { get; set; }

        protected RectTransform viewRect { get { return viewport ?? (RectTransform)transform; } }

        private float Position(int axis)
        {
            if (content == null) return 0f;
            float hidden = content.rect.size[axis] - viewRect.rect.size[axis];
            if (hidden <= 0f) return 0f;
            float offset = content.anchoredPosition[axis];
            return Mathf.Clamp01(-offset / hidden);
        }

        private void SetPosition(int axis, float value)
        {
            if (content == null) return;
            float hidden = Mathf.Max(0f, content.rect.size[axis] - viewRect.rect.size[axis]);
            Vector2 ap = content.anchoredPosition;
            ap[axis] = axis == 0 ? -value * hidden : (1f - value) * hidden;
            if (ap == content.anchoredPosition) return;
            content.anchoredPosition = ap;
            onValueChanged.Invoke(normalizedPosition);
        }

        public float horizontalNormalizedPosition { get { return Position(0); } set { SetPosition(0, value); } }

        public float verticalNormalizedPosition
        {
            get
            {
                if (content == null) return 0f;
                float hidden = content.rect.size.y - viewRect.rect.size.y;
                return hidden <= 0f ? 1f : Mathf.Clamp01(1f - content.anchoredPosition.y / hidden);
            }
            set { SetPosition(1, value); }
        }

        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; }
        }

        public virtual void StopMovement() { velocity = Vector2.zero; }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { velocity = Vector2.zero; }
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }

        /// <summary>
        /// Adds the raw pointer delta for any button, with no clamping or elastic pull; Unity drags
        /// only with the left button and applies movementType.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (content == null) return;
            Vector2 d = eventData.delta;
            if (!horizontal) d.x = 0f;
            if (!vertical) d.y = 0f;
            content.anchoredPosition += d;
            onValueChanged.Invoke(normalizedPosition);
        }

        /// <summary>
        /// Empty, so wheel scrolling does nothing here, unlike Unity.
        /// </summary>
        public virtual void OnScroll(PointerEventData data) { }
        public virtual void Rebuild(CanvasUpdate executing) { }
        public virtual void SetLayoutHorizontal() { }
        public virtual void SetLayoutVertical() { }
        /// <summary>
        /// Empty, so velocity, inertia and elasticity never move the content.
        /// </summary>
        protected virtual void LateUpdate() { }
        protected virtual void SetContentAnchoredPosition(Vector2 position) { if (content != null) content.anchoredPosition = position; }
    }

    public class InputField : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }

        public enum InputType { Standard, AutoCorrect, Password }

        public enum CharacterValidation { None, Integer, Decimal, Alphanumeric, Name, EmailAddress }

        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }

        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        private string textField = string.Empty;

        public Text textComponent { get; set; }
        public Graphic placeholder { get; set; }
        public ContentType contentType { get; set; }
        public InputType inputType { get; set; }
        public TouchScreenKeyboardType keyboardType { get; set; }
        public CharacterValidation characterValidation { get; set; }
        public LineType lineType { get; set; }
        public int characterLimit { get; set; }
        public bool readOnly { get; set; }
        public bool shouldHideMobileInput { get; set; }
        public char asteriskChar { get; set; } = '*';
        public Color selectionColor { get; set; }
        public Color caretColor { get; set; }
        public int caretPosition { get; set; }
        public int selectionAnchorPosition { get; set; }
        public int selectionFocusPosition { get; set; }
        public bool isFocused { get; private set; }
        public bool wasCanceled { get; private set; }
        public bool multiLine { get { return lineType != LineType.SingleLine; } }
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public OnValidateInput onValidateInput { get; set; }
        public TouchScreenKeyboard touchScreenKeyboard { get { return null; } }

        public string text
        {
            get { return textField; }
            set
            {
                // Only the length limit is applied; unlike Unity, onValidateInput,
                // characterValidation and the single-line stripping of newlines and tabs never
                // alter the text.
                string v = value ?? string.Empty;
                if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
                if (v == textField) return;
                textField = v;
                if (textComponent != null) textComponent.text = v;
                onValueChanged.Invoke(v);
            }
        }

        /// <summary>
        /// Focus is set at once here; Unity defers it to the next update.
        /// </summary>
        public void ActivateInputField() { isFocused = true; }

        public void DeactivateInputField()
        {
            if (!isFocused) return;
            isFocused = false;
            onEndEdit.Invoke(textField);
        }

        public void ForceLabelUpdate() { if (textComponent != null) textComponent.text = textField; }

        public void MoveTextEnd(bool shift) { caretPosition = textField.Length; }

        public void MoveTextStart(bool shift) { caretPosition = 0; }

        /// <summary>
        /// Any button focuses the field here; Unity acts only on a left click.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData) { ActivateInputField(); }

        /// <summary>
        /// Submit ends editing here; Unity's OnSubmit instead starts editing when the field is not
        /// focused.
        /// </summary>
        public virtual void OnSubmit(BaseEventData eventData) { DeactivateInputField(); }
    }

    public class Dropdown : Selectable, IPointerClickHandler
    {
        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(Sprite image) { this.image = image; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
            public string text { get; set; }
            public Sprite image { get; set; }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int> { }

        private int valueField;

        public List<OptionData> options { get; set; } = new List<OptionData>();
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public Text captionText { get; set; }
        public Image captionImage { get; set; }
        public RectTransform template { get; set; }

        public int value
        {
            get { return valueField; }
            set
            {
                int v = Mathf.Clamp(value, 0, Math.Max(0, options.Count - 1));
                if (v == valueField) return;
                valueField = v;
                RefreshShownValue();
                onValueChanged.Invoke(v);
            }
        }

        public void AddOptions(List<OptionData> newOptions) { options.AddRange(newOptions); RefreshShownValue(); }
        public void AddOptions(List<string> newOptions) { foreach (var o in newOptions) options.Add(new OptionData(o)); RefreshShownValue(); }
        public void AddOptions(List<Sprite> newOptions) { foreach (var o in newOptions) options.Add(new OptionData(o)); RefreshShownValue(); }
        public void ClearOptions() { options.Clear(); valueField = 0; RefreshShownValue(); }

        public void RefreshShownValue()
        {
            OptionData shown = valueField < options.Count ? options[valueField] : null;
            if (captionText != null) captionText.text = shown != null ? shown.text ?? string.Empty : string.Empty;
            if (captionImage != null) captionImage.sprite = shown != null ? shown.image : null;
        }

        /// <summary>
        /// Show and Hide do nothing, so no option list ever opens.
        /// </summary>
        public void Show() { }
        public void Hide() { }
        public virtual void OnPointerClick(PointerEventData eventData) { Show(); }
    }
}

namespace UnityEngine
{
    public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress, Social = 9, Search = 10 }

    public class TouchScreenKeyboard
    {
        public static bool isSupported { get { return false; } }
        public static bool visible { get { return false; } }
        public static bool hideInput { get; set; }
        public string text { get; set; } = string.Empty;
        public bool active { get; set; }
        public bool done { get { return true; } }
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default) { return new TouchScreenKeyboard { text = text }; }
    }
}
