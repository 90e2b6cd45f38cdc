/*
 * Drives one collection card frame: it shows or hides the cost, attack, health, count and
 * new-marker elements, picks the frame, background, cost and icon sprites, grays the card out with
 * materials, plays scale and counter animations, and relays taps as signals. Most setters
 * null-check their serialized references, so a prefab can leave parts unassigned. An optional
 * button underlay can be attached. Its button style types are cached by SetButtonTypes, so they
 * reach an underlay attached before or after that call, and taps on its buttons come back as
 * indices that the underlay maps to style types. On the first OnGUI call, every layout element and
 * aspect fitter below the card is switched off.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Game;
using BravoNor.Utilities;
using strange.extensions.signal.impl;


namespace BravoNor.UI
{
    public class CollectionCardFrameView : MonoBehaviour
    {
        [Header("Object Components")]
        public GameObject CardRoot;
        public Transform ButtonUnderlayViewAttachPoint;

        [Header("Card Objects")]
        public Image FrameImage;
        public Image BackgroundImage;
        public Image CardFaceImage;

        [Header("Cost Objects")]
        public Image SunCostImage;
        public TextMeshProUGUI SunCostText;

        [Header("Attack Objects")]
        public Image AttackImage;
        public TextMeshProUGUI AttackText;

        [Header("Health Objects")]
        public Image HealthImage;
        public TextMeshProUGUI HealthText;

        [Header("New Marker Objects")]
        public Image NewMarkerImage;
        public LocalizedTextSetter NewMarkerLabel;
        public TextMeshProUGUI NewMarkerText;
        
        [Header("Count Objects")]
        public Image CountImage;
        public TextMeshProUGUI CountText;

        [Header("Automation")]
        public AutomationFindable AutomationFindable;

        [Header("Asset Dependencies")]
        public Sprite PlantCostSprite;
        public Sprite ZombieCostSprite;
        public Material GrayedOutMaterial;
        public Material HalfGrayedOutMaterial;
        public Material DefaultImageMaterial;
        public CardFrameIconSprites IconSprites;
        public CardFrameViewFrameSprites FrameSprites;
        public ScriptableObjectColorScheme ColorScheme;

        [Header("Tuning Parameters")]
        public float DisabledDimLevel = 0.4f;
        public float DisabledDimTime;
        public float DisabledBrightenTime = 0.2f;

        [Header("Animation Parameters")]
        public SimplePropertyAnimator LittleBounceCurve;
        public SimplePropertyAnimator GrowInCurve;

        public Signal OnCardTapped = new Signal();
        public Signal OnCardLongPress = new Signal();
        public Signal<CollectionCardButtonUnderlayView.ButtonStyleType> OnCardButtonTapped =
            new Signal<CollectionCardButtonUnderlayView.ButtonStyleType>();

        /// <summary>
        /// These setters are built in Awake only when the matching image is assigned. They stay
        /// null otherwise, or if the factory returns something that is not an ImageSpriteSetter,
        /// and every use checks for null.
        /// </summary>
        private ImageSpriteSetter AttackSpriteSetter;
        private ImageSpriteSetter HealthSpriteSetter;
        /// <summary>
        /// True while the new-marker label shows override text instead of its localized key, so
        /// ClearNewMarkerTextOverride resets the key only when something was overridden.
        /// </summary>
        private bool IsTextOverrideSet;
        /// <summary>
        /// Holds the last style types passed to SetButtonTypes, so that AttachButtonUnderlay can
        /// apply them to an underlay attached later.
        /// </summary>
        private CollectionCardButtonUnderlayView.ButtonStyleType[] UnderlayButtonStyleTypes;
        /// <summary>
        /// Null when no underlay is attached, after DestroyButtonUnderlay, and once a hide has been
        /// started through SetButtonUnderlayVisibility(false).
        /// </summary>
        private CollectionCardButtonUnderlayView Underlay;
        /// <summary>
        /// Makes the layout-disabling step in OnGUI run once per instance.
        /// </summary>
        private bool HasDisabledAutoSize;

        /// <summary>
        /// Cached in Awake. SetButtonTypes does not need it, but SetButtonUnderlayTransform hands
        /// it to the underlay's fitter, so attaching must happen after Awake.
        /// </summary>
        public RectTransform RectTransform { get; private set; }

        public void Awake()
        {
            if(AttackImage != null)
            {
                AttackSpriteSetter = SpriteSetterFactory.CreateSpriteSetter(AttackImage.gameObject) as ImageSpriteSetter;
            }
            if (HealthImage != null)
            {
                HealthSpriteSetter = SpriteSetterFactory.CreateSpriteSetter(HealthImage.gameObject) as ImageSpriteSetter;
            }

            RectTransform = GetComponent<RectTransform>();
        }

        /// <summary>
        /// Unity can call OnGUI several times per frame, and the flag turns the disabling into a
        /// one-time step on the first call.
        /// </summary>
        public void OnGUI()
        {
            if(!HasDisabledAutoSize)
            {
                HasDisabledAutoSize = true;
                DisableAllLayoutElements();
            }
        }

        public void DisableAllLayoutElements()
        {
            // GetComponentsInChildren with includeInactive also returns inactive children and the
            // root itself, so elements activated later are already off.
            FindAndDisableComponents<LayoutElement>(gameObject);
            FindAndDisableComponents<AspectRatioFitter>(gameObject);
        }

        private static void FindAndDisableComponents<T>(GameObject root) where T : MonoBehaviour
        {
            T[] layoutElements = root.GetComponentsInChildren<T>(true);
            foreach(T layoutElement in layoutElements)
            {
                layoutElement.enabled = false;
            }
        }
            
        /// <summary>
        /// Swaps in fresh signal instances rather than removing listeners one by one, so every
        /// listener added before is dropped at once. Code that kept a reference to an old signal
        /// still holds that old instance.
        /// </summary>
        public void ClearListeners()
        {
            OnCardTapped = new Signal();
            OnCardLongPress = new Signal();
            OnCardButtonTapped = new Signal<CollectionCardButtonUnderlayView.ButtonStyleType>();
        }

        public void SignalCardLongPress()
        {
            OnCardLongPress.Dispatch();
        }
        public void SignalCardTapped()
        {
            OnCardTapped.Dispatch();
        }
        /// <summary>
        /// buttonId is the button's position in the underlay's AllButtons list, as captured in
        /// SetButtonUnderlayTransform. With no underlay attached, the tap is dropped.
        /// </summary>
        public void SignalCardButtonTapped(int buttonId)
        {
            if(Underlay != null)
            {
                OnCardButtonTapped.Dispatch(Underlay.GetButtonStyleTypeForButtonIndex(buttonId));
            }
        }

        /// <summary>
        /// Leaves the frame, background and face as they are.
        /// </summary>
        public void ShowOnlyCard()
        {
            ShowStats(false);
            SetCount(false, 0);
            ShowNewMarker(false);
        }

        /// <summary>
        /// Toggles only the three stat images and leaves their text values unchanged.
        /// </summary>
        public void ShowStats(bool show)
        {
            SafeSetImageEnabled(SunCostImage, show);
            SafeSetImageEnabled(AttackImage, show);
            SafeSetImageEnabled(HealthImage, show);
        }

        /// <summary>
        /// The text is rewritten only when the element is shown, so hiding keeps the previous
        /// number.
        /// </summary>
        public void SetSunCost(bool showSunCost, int amount)
        {
            SafeSetImageEnabled(SunCostImage, showSunCost);
            if(showSunCost)
            {
                SafeSetLabel(SunCostText, amount.ToString());
            }
        }
        public void SetAttack(bool showAttack, int amount)
        {
            SafeSetImageEnabled(AttackImage, showAttack);
            if(showAttack)
            {
                SafeSetLabel(AttackText, amount.ToString());
            }
        }
        public void SetHealth(bool showHealth, int amount)
        {
            SafeSetImageEnabled(HealthImage, showHealth);
            if(showHealth)
            {
                SafeSetLabel(HealthText, amount.ToString());
            }
        }
        /// <summary>
        /// Example: a count of 3 gives the label x3.
        /// </summary>
        public void SetCount(bool showCount, int count)
        {
            SafeSetImageEnabled(CountImage, showCount);
            if(showCount)
            {
                SafeSetLabel(CountText, string.Format("x{0}", count));
            }
        }

        public void SetAttackSprite(CardFrameIconType iconType)
        {
            SetIconSprite(AttackSpriteSetter, iconType);
        }
        public void SetHealthSprite(CardFrameIconType iconType)
        {
            SetIconSprite(HealthSpriteSetter, iconType);
        }

        /// <summary>
        /// Does nothing when no icon set is assigned or when Awake did not create the setter.
        /// </summary>
        private void SetIconSprite(SpriteSetter spriteSetter, CardFrameIconType iconType)
        {
            if(IconSprites != null && spriteSetter != null)
            {
                spriteSetter.sprite = IconSprites.GetSpriteByType(iconType);
            }
        }

        public void ShowNewMarker(bool show)
        {
            SafeSetImageEnabled(NewMarkerImage, show);
            if(NewMarkerImage != null)
            {
                SafeSetActive(NewMarkerImage.gameObject, show);
            }
        }

        public void SetCardFaceImage(Sprite image)
        {
            if(CardFaceImage != null)
            {
                CardFaceImage.sprite = image;
            }
        }
        
        /// <summary>
        /// The frame sprite comes from the full data, the background only from IsFighter, and the
        /// cost sprite from Faction.
        /// </summary>
        public void SetFrameType(CardFrameSpriteData data)
        {
            if(FrameImage != null)
            {
                FrameImage.sprite = FrameSprites.GetFrameFrontSprite(data);
            }
            if(BackgroundImage != null)
            {
                BackgroundImage.sprite = FrameSprites.GetFrameBackgroundSprite(data.IsFighter);
            }
            SetCostSprite(data.Faction);
        }
        /// <summary>
        /// Plants and Zombies each select a cost sprite. All deactivates the cost image's
        /// GameObject, which undoes an earlier SetSunCost(true, ...) because both toggle that same
        /// object. Any other faction leaves the sprite as it was.
        /// </summary>
        private void SetCostSprite(FactionType factionType)
        {
            if(SunCostImage == null)
            {
                return;
            }

            switch(factionType)
            {
                case FactionType.Plants:
                    SunCostImage.sprite = PlantCostSprite;
                    break;
                case FactionType.Zombies:
                    SunCostImage.sprite = ZombieCostSprite;
                    break;
                case FactionType.All:
                    SunCostImage.gameObject.SetActive(false);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only the background is tinted; the frame keeps its own color.
        /// </summary>
        public void SetColor(CardColor cardColor)
        {
            if(BackgroundImage != null)
            {
                Color backgroundColor = ColorScheme.GetVisualColorForCardColor(cardColor);
                BackgroundImage.color = backgroundColor;
            }
        }

        /// <summary>
        /// The types are cached first so they also reach an underlay attached later, and they are
        /// applied at once when an underlay is already attached.
        /// </summary>
        public void SetButtonTypes(CollectionCardButtonUnderlayView.ButtonStyleType[] buttonTypes)
        {
            UnderlayButtonStyleTypes = buttonTypes;
            if(Underlay != null)
            {
                Underlay.SetButtons(UnderlayButtonStyleTypes);
            }
        }
        public void DestroyButtonUnderlay()
        {
            if(Underlay == null)
            {
                return;
            }

            UnityEngine.Object.Destroy(Underlay.gameObject);
            Underlay = null;
        }
        /// <summary>
        /// Starts the underlay's show or hide animation. Hiding also drops the reference without
        /// destroying the view. After that, DestroyButtonUnderlay, SnapUnderlayVisible and
        /// GetButtonUnderlayVisibility no longer see that underlay.
        /// </summary>
        public void SetButtonUnderlayVisibility(bool visible)
        {
            if(Underlay == null)
            {
                return;
            }

            Underlay.AnimVisible(visible);
            if(!visible)
            {
                Underlay = null;
            }
        }
        public bool GetButtonUnderlayVisibility()
        {
            return Underlay != null && Underlay.IsVisible();
        }
        /// <summary>
        /// Unlike SetButtonUnderlayVisibility, this keeps the reference even when hiding.
        /// </summary>
        public void SnapUnderlayVisible(bool visible)
        {
            if(Underlay == null)
            {
                return;
            }

            Underlay.SnapVisible(visible);
        }
        /// <summary>
        /// Parents and wires the view before applying the cached style types. If SetButtonTypes was
        /// never called, the cached array is null.
        /// </summary>
        public void AttachButtonUnderlay(CollectionCardButtonUnderlayView view)
        {
            Underlay = view;
            SetButtonUnderlayTransform(view);
            Underlay.SetButtons(UnderlayButtonStyleTypes);
        }
        /// <summary>
        /// Reparents with worldPositionStays set to false so the underlay keeps its local layout
        /// under the attach point. Making it the first sibling draws it behind the later siblings
        /// there.
        /// </summary>
        public void SetButtonUnderlayTransform(CollectionCardButtonUnderlayView view)
        {
            RectTransform viewTransform = view.RectTransform;
            view.UnderlayFitter.ParentRectTransform = RectTransform;
            viewTransform.SetParent(ButtonUnderlayViewAttachPoint, false);
            viewTransform.SetAsFirstSibling();

            for(int i = 0; i < view.AllButtons.Count; i++)
            {
                HeroesButton button = view.AllButtons[i];
                // Copies the loop variable because a C# for loop shares one i across iterations.
                // Capturing i directly would make every listener report the final count.
                int index = i;
                button.TapSignal.AddListener(()=> SignalCardButtonTapped(index));
            }
        }
        /// <summary>
        /// Forwards straight to the immediate version, so no dimming animation runs.
        /// </summary>
        public void SetDisabled(bool disabled)
        {
            SetDisabledImmediately(disabled);
        }
        public void SetDisabledImmediately(bool disabled)
        {
            // When disabled, the face, background, cost, attack and health icons get
            // GrayedOutMaterial and the frame gets HalfGrayedOutMaterial. When enabled, all of
            // them get DefaultImageMaterial. Text is not touched.
            Material targetMaterial = disabled ? GrayedOutMaterial : DefaultImageMaterial;
            Material frameMaterial = disabled ? HalfGrayedOutMaterial : DefaultImageMaterial;
            SetImagesMaterials(targetMaterial, frameMaterial);
        }
        private void SetImagesMaterials(Material targetMaterial, Material frameMaterial)
        {
            ApplyImagesMaterial(targetMaterial, new Image[] { 
                CardFaceImage,
                BackgroundImage,
                SunCostImage });
            ApplyImagesMaterial(frameMaterial, new Image[] { FrameImage});

            if(AttackSpriteSetter != null)
            {
                AttackSpriteSetter.material = targetMaterial;
            }
            if(HealthSpriteSetter != null)
            {
                HealthSpriteSetter.material = targetMaterial;
            }
        }

        /// <summary>
        /// Scales CardRoot to zero instead of deactivating it, so the object stays active and
        /// AnimSnapShow or an animation can bring it back.
        /// </summary>
        public void AnimSnapHide()
        {
            if(CardRoot != null)
            {
                CardRoot.transform.localScale = Vector3.zero;
            }
        }
        public void AnimSnapShow()
        {
            if(CardRoot != null)
            {
                CardRoot.transform.localScale = Vector3.one;
            }
        }
        /// <summary>
        /// Both animators are optional; without one, the call does nothing.
        /// </summary>
        public void AnimGrowIn()
        {
            if(GrowInCurve != null)
            {
                GrowInCurve.StartAnimation();
            }
        }
        public void AnimLittleBounce()
        {
            if(LittleBounceCurve != null)
            {
                LittleBounceCurve.StartAnimation();
            }
        }
        /// <summary>
        /// Tweens the count text's color from white to red over 0.15 seconds, with ease-in-out and
        /// ping-pong looping and a loop count of 4. The tween is started on this view's GameObject
        /// and writes its values through UpdateCounterColor. The start is gated on CountImage,
        /// while the callback checks CountText itself.
        /// </summary>
        public void PingCounter()
        {
            if(CountImage != null)
            {
                LTDescr PingAnim = TweenFactory.GetInstance().Value(gameObject, UpdateCounterColor, Color.white, Color.red, 0.15f);
                PingAnim.tweenType = LeanTweenType.easeInOutQuad;
                PingAnim.loopType = LeanTweenType.pingPong;
                PingAnim.loopCount = 4;
            }
        }
        private void UpdateCounterColor(Color newColor)
        {
            if(CountText != null)
            {
                CountText.color = newColor;
            }
        }

            
        private static void SafeSetActive(GameObject go, bool active)
        {
            if(go != null) go.SetActive(active);
        }
        private static void SafeSetLabel(TextMeshProUGUI label, string text)
        {
            if(label != null) label.text = text;
        }
        /// <summary>
        /// Toggles the component's whole GameObject rather than the component's enabled flag, so
        /// children of that object follow it.
        /// </summary>
        private static void SafeSetImageEnabled(UnityEngine.Component image, bool visible)
        {
            if(image != null) SafeSetActive(image.gameObject, visible);
        }

        /// <summary>
        /// Restores the localized NEW_CONTENT key only after an override, so repeated calls don't
        /// reset the key each time.
        /// </summary>
        public void ClearNewMarkerTextOverride()
        {
            if(IsTextOverrideSet)
            {
                IsTextOverrideSet = false;
                NewMarkerLabel.SetKey("NEW_CONTENT");
            }
        }
        /// <summary>
        /// The given text is shown as-is, with no key lookup. NewMarkerLabel must be assigned.
        /// </summary>
        public void SetNewMarkerTextOverride(string newMarkerTextOverridePreLocalized)
        {
            IsTextOverrideSet = true;
            NewMarkerLabel.SetText(newMarkerTextOverridePreLocalized);
        }

        /// <summary>
        /// These helpers are null-safe. The params overloads below apply them to several objects
        /// and return early on a null array.
        /// </summary>
        private static void SafeToggleTextAutoSize(TextMeshProUGUI textComponent, bool active)
        {
            if(textComponent == null)
            {
                return;
            }
            textComponent.enableAutoSizing = active;
        }
        private static void SafeToggleLocalizedTextSetterAutoResize(LocalizedTextSetter textSetter, bool isEnabled)
        {
            if(textSetter == null)
            {
                return;
            }
            textSetter.ToggleAutoResize(isEnabled);
        }

        private static void SafeSetActive(bool active, params GameObject[] objects)
        {
            if(objects == null)
            {
                return;
            }
            for(int i = 0; i < objects.Length; i++)
            {
                SafeSetActive(objects[i], active);
            }
        }
        private static void SafeToggleTextComponentsAutoSize(bool isEnabled, params TextMeshProUGUI[] textComponents)
        {
            if(textComponents == null)
            {
                return;
            }
            for(int i = 0; i < textComponents.Length; i++)
            {
                SafeToggleTextAutoSize(textComponents[i], isEnabled);
            }
        }
        /// <summary>
        /// Skips null entries, which lets callers pass optional images such as an unassigned
        /// SunCostImage.
        /// </summary>
        private static void ApplyImagesMaterial(Material material, params Image[] images)
        {
            if(images == null)
            {
                return;
            }
            for(int i = 0; i < images.Length; i++)
            {
                Image image = images[i];
                if(image == null)
                {
                    continue;
                }
                image.material = material;
            }
        }

        /// <summary>
        /// Sets the id only when an AutomationFindable is assigned.
        /// </summary>
        public void SetAutomationFindableId(string automationFindableId)
        {
            if(AutomationFindable != null)
            {
                AutomationFindable.AutomationId = automationFindableId;
            }
        }
    }
}
