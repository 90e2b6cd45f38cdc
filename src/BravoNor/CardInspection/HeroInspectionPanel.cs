/*
 * Shows one hero for inspection. The view holds the scene references, writes text, colours and the
 * avatar transform, and reports events through its signals. The mediator listens to those signals
 * and fills the view. Each call to SetInspectedHero with a new id makes the mediator cancel the
 * pending avatar load, destroy the old avatar and card frames, and fill in the text and colours.
 * It then starts an async avatar load and builds the superpower frames at once. Colour link taps
 * travel from the view's ColorTappedSignal to the mediator, which parses them and dispatches
 * ShowCardColorDescriptionSignal. A hide finishes when the animator leaves the hide state and
 * HiddenSignal runs the queued callback.
 */
using BravoNor.Core.Data;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using TMPro;
using BravoNor.Core.Services;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using BravoNor.Game;
using BravoNor.Utilities;
using BravoNor.Engine.Components;
using CardColor = BravoNor.Engine.Components.CardColor;
using BravoNor.HeroSelect;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Data;
using BravoNor.Inventory;
using BravoNor.Common;
using BravoNor.UI;
using BravoNor.Engine;
using BravoNor.DeckEditor;

namespace BravoNor.CardInspection
{

    /// <summary>
    /// Per-hero position and scale tweak for the avatar preview, matched by HeroId.
    /// </summary>
    [System.Serializable]
    public class HeroInspectionPanelAvatarNudge
    {
        /// <summary>
        /// Matched with == against the id given to AttachHero; List.Find returns the first match,
        /// so a duplicate record for the same hero is ignored.
        /// </summary>
        public string HeroId;
        /// <summary>
        /// Written as x and y of HeroPreviewPosition.localPosition, with z forced to 0.
        /// </summary>
        public Vector2 Offset = Vector2.zero;
        /// <summary>
        /// Multiplies AttachedHeroScale rather than replacing it: a Scale of 0.8 with
        /// AttachedHeroScale 1.5 gives an anchor scale of 1.2.
        /// </summary>
        public float Scale = 1f;
    }

    /// <summary>
    /// Inspection panel for one hero: avatar, name, flavour text, colours with tappable links, and
    /// animation triggers for reveal and hide.
    /// </summary>
    public class HeroInspectionPanelView : View, IPointerClickHandler, RewardInspectionView
    {
        /// <summary>
        /// Each colour becomes an underlined TextMesh Pro link whose id is the enum name, so
        /// OnPointerClick can parse it back.
        /// </summary>
        private const string LINK_TEMPLATE = "<u><link=\"{0}\">{1}</link></u>";

        /// <summary>
        /// Parent of the attached avatar; AttachHero overwrites its localPosition and localScale
        /// for each hero, so it must be assigned before any avatar arrives.
        /// </summary>
        public Transform HeroPreviewPosition;
        /// <summary>
        /// Both name labels are optional; SetText writes to whichever ones are assigned.
        /// </summary>
        public TextMeshPro HeroNameLabel;
        public TextMeshProUGUI HeroNameLabelUgui;
        public TextMeshProUGUI HeroColorLabel;
        public TextMeshProUGUI HeroFlavorTextLabel;
        /// <summary>
        /// Unlike the other labels, ShowFTUEText uses this one without a null check, so it must be
        /// assigned wherever that method is called.
        /// </summary>
        public TextMeshPro HeroFTUELabel;
        public AssetLoadingSpinnerView AssetLoadingSpinnerView;
        /// <summary>
        /// The single views, icons, lists and buttons below are all optional targets of
        /// SetHeroColors, each skipped when null.
        /// </summary>
        public CardInspectionColorView HeroFirstColorView;
        public CardInspectionColorView HeroSecondColorView;
        public CardInspectionColorView HeroFirstColorIcon;
        public CardInspectionColorView HeroSecondColorIcon;
        public List<CardInspectionColorView> HeroFirstColorViews;
        public List<CardInspectionColorView> HeroSecondColorViews;
        public CardColorButtonView HeroFirstColorButton;
        public CardColorButtonView HeroSecondColorButton;
        public GameObject HeroLockedMessageHolder;
        public LocalizedTextSetter HeroLockedMessage;
        /// <summary>
        /// Compared by SetInspectedHero; if a value is set here in the inspector, the first
        /// SetInspectedHero with that same id dispatches nothing and no avatar loads.
        /// </summary>
        public string InspectedHeroId;
        /// <summary>
        /// Base scale for every avatar; a hero with no nudge record gets exactly this value.
        /// </summary>
        public float AttachedHeroScale;
        /// <summary>
        /// Passed by the mediator to SoundManager.SetAudioAux when focus changes or an avatar
        /// arrives.
        /// </summary>
        public SoundManager.AudioAuxType AudioAuxType;
        public List<HeroInspectionPanelAvatarNudge> HeroSpecificPositioning = new List<HeroInspectionPanelAvatarNudge>();
        /// <summary>
        /// When false, the mediator always hides the locked message, whatever the inventory holds.
        /// </summary>
        public bool ShouldShowLockedMessageIfLocked;
        /// <summary>
        /// When null, the mediator builds no superpower frames.
        /// </summary>
        public CollectionCardFrameView CardFramePrefab;
        /// <summary>
        /// Applied uniformly to each frame's FrameImage transform, not to the frame root.
        /// </summary>
        public float CardFrameScale = 1.2f;
        /// <summary>
        /// The frame for the superpower at sorted position i is parented to the point at index i.
        /// </summary>
        public List<GameObject> SuperpowerAttachPoints = new List<GameObject>();
        /// <summary>
        /// Each trigger name is set by one PlayFrame method, and only when this GameObject has an
        /// Animator.
        /// </summary>
        public string UnrevealedAnimTrigger = "UnrevealedTrigger";
        public string RevealAnimTrigger = "RevealTrigger";
        public string RevealedAnimTrigger = "RevealedTrigger";
        public string HideAnimTrigger = "HideTrigger";
        public string ExitAnimTrigger = "ExitTrigger";

        /// <summary>
        /// Dispatched only when the id actually changes; the mediator's HandleInspectedHeroChanged
        /// is its listener.
        /// </summary>
        public Signal<string> InspectedHeroChangedSignal = new Signal<string>();
        public Signal<GameObject> AttachedHeroChangedSignal = new Signal<GameObject>();
        public Signal TappedSignal = new Signal();
        /// <summary>
        /// Forwarded from SetFocusedPanel; the mediator ignores repeats of the current focus value.
        /// </summary>
        public Signal<bool> PanelFocusSetSignal = new Signal<bool>();
        /// <summary>
        /// Dispatched from the animator exit callback; PlayFrameHideAnimation queues its callback
        /// on it.
        /// </summary>
        public Signal HiddenSignal = new Signal();
        /// <summary>
        /// Carries the link id string, which GenerateColorLink writes as the CardColor name.
        /// </summary>
        public Signal<string> ColorTappedSignal = new Signal<string>();

        /// <summary>
        /// Set by AttachHero and read by the mediator to find the avatar it must destroy.
        /// </summary>
        private HeroAvatarView AttachedHero;
        /// <summary>
        /// Only ever set to true here, so once a hide starts, IsHiding stays true for the life of
        /// the component and the mediator ignores card taps.
        /// </summary>
        private bool HideAnimationStarted;

        /// <summary>
        /// The StateMachineBehaviourListener is optional. Without it HiddenSignal never fires, so a
        /// callback passed to PlayFrameHideAnimation on an object with an Animator would never run.
        /// </summary>
        protected override void Awake()
        {
            StateMachineBehaviourListener listener = GetComponent<StateMachineBehaviourListener>();
            if (listener != null)
            {
                // HiddenSignal fires when the animator leaves the hide state, which completes
                // PlayFrameHideAnimation.
                listener.RegisterExitAction(CardInspectionPanelView.HideState.Id, OnHiddenStateFinished);
            }
        }

        /// <summary>
        /// Dispatching runs every callback queued with AddOnce by PlayFrameHideAnimation.
        /// </summary>
        private void OnHiddenStateFinished(object sender, StateMachineBehaviourListener.AnimatorEventArgs e)
        {
            HiddenSignal.Dispatch();
        }

        public void SetInspectedHero(string newInspectedHero)
        {
            // Setting the same id again does nothing, so the mediator does not reload the avatar.
            if (newInspectedHero != InspectedHeroId)
            {
                InspectedHeroId = newInspectedHero;
                InspectedHeroChangedSignal.Dispatch(newInspectedHero);
            }
        }

        /// <summary>
        /// Entry point for generic reward inspection; only the item's HeroId is used.
        /// </summary>
        public void SetInspectedItem( InspectionItem item )
        {
          SetInspectedHero( item.HeroId );
        }

        /// <summary>
        /// Requires a non-null hero. SetParent with worldPositionStays false keeps the avatar's
        /// local transform relative to the anchor, so the anchor's offset and scale position it.
        /// </summary>
        public void AttachHero(string heroId, HeroAvatarView hero)
        {
            AttachedHero = hero;
            GameObject newHero = hero.GetGameObject();
            newHero.transform.SetParent(HeroPreviewPosition, false);
            UIUtilities.SetRendererSortingLayerFromCanvasCameraSetter(newHero, HeroPreviewPosition.gameObject);

            Vector2 offset = GetOffsetForHero(heroId);
            // The offset and scale go on the preview anchor, not the avatar, so they replace the
            // values from the previous hero.
            HeroPreviewPosition.localPosition = new Vector3(offset.x, offset.y, 0f);

            // For example, AttachedHeroScale 2 with a nudge Scale of 0.5 gives the anchor a scale
            // of 1 on all three axes.
            HeroPreviewPosition.localScale = Vector3.one * GetScaleForHero(heroId);
            AttachedHeroChangedSignal.Dispatch(newHero);
        }

        public HeroAvatarView GetAttachedHero()
        {
            return AttachedHero;
        }

        /// <summary>
        /// Only drops the reference; the caller destroys the GameObject first, as the mediator's
        /// DestroyAttachedHero does.
        /// </summary>
        public void ClearAttachedHero()
        {
            AttachedHero = null;
        }

        public void OnTapped()
        {
            TappedSignal.Dispatch();
        }

        public void SetText(string heroName)
        {
            if (HeroNameLabel != null)
            {
                HeroNameLabel.text = heroName;
            }
            if (HeroNameLabelUgui != null)
            {
                HeroNameLabelUgui.text = heroName;
            }
        }

        public void SetFlavorText(string flavorText)
        {
            if (HeroFlavorTextLabel != null)
            {
                HeroFlavorTextLabel.text = flavorText;
            }
        }

        /// <summary>
        /// Only activates the label; its text is whatever the scene already holds.
        /// </summary>
        public void ShowFTUEText()
        {
            HeroFTUELabel.gameObject.SetActive(true);
        }

        /// <summary>
        /// Every target is null-checked, so a panel can use any subset of views, icons, lists,
        /// buttons and the link label. localizationMapper is only used when HeroColorLabel is
        /// assigned.
        /// </summary>
        public void SetHeroColors(CardColor firstColor, CardColor secondColor, LocalizationMapper localizationMapper)
        {
            if (HeroFirstColorView != null)
            {
                HeroFirstColorView.SetCardColor( firstColor );
            }

            if (HeroSecondColorView != null)
            {
                HeroSecondColorView.SetCardColor( secondColor );
            }

            if (HeroFirstColorIcon != null)
            {
                HeroFirstColorIcon.SetCardColor( firstColor );
            }

            if (HeroSecondColorIcon != null)
            {
                HeroSecondColorIcon.SetCardColor( secondColor );
            }

            // A null list is skipped, but each element in an assigned list is used without a null
            // check.
            if (HeroFirstColorViews != null)
            {
                foreach (var firstColorIcon in HeroFirstColorViews)
                {
                    firstColorIcon.SetCardColor( firstColor );
                }
            }

            if (HeroSecondColorViews != null)
            {
                foreach (var secondColorIcon in HeroSecondColorViews)
                {
                    secondColorIcon.SetCardColor( secondColor );
                }
            }

            // Buttons take the colour through their Color property instead of SetCardColor.
            if (HeroFirstColorButton != null)
            {
                HeroFirstColorButton.Color = firstColor;
            }

            if (HeroSecondColorButton != null)
            {
                HeroSecondColorButton.Color = secondColor;
            }

            if (HeroColorLabel != null)
            {
                string firstColorLabel = GenerateColorLink(firstColor, localizationMapper);
                string secondColorLabel = GenerateColorLink(secondColor, localizationMapper);
                // For example, two colours give "link1, link2"; a one-colour hero gets the same
                // link twice.
                string colorLabelText = firstColorLabel + ", " + secondColorLabel;
                HeroColorLabel.text = colorLabelText;
            }
        }

        /// <summary>
        /// Only activates the label; the link text itself comes from SetHeroColors.
        /// </summary>
        public void ShowLinkText()
        {
            if (HeroColorLabel != null)
            {
                HeroColorLabel.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// string.Format writes the enum by its name. For a colour named X translated as T, this
        /// returns &lt;u&gt;&lt;link="X"&gt;T&lt;/link&gt;&lt;/u&gt;.
        /// </summary>
        private string GenerateColorLink(CardColor color, LocalizationMapper localizationMapper)
        {
            string colorString = localizationMapper.TranslateString( CardColorUtils.GetLocString( color ) );
            return string.Format(LINK_TEMPLATE, color, colorString);
        }

        /// <summary>
        /// HeroColorLabel is used here without a null check, so a panel that receives clicks needs
        /// it assigned. The hit test uses Camera.main.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            // The press position is used, not the release, so a drag that began on a link still
            // counts as a tap on it.
            int linkIndex = TMP_TextUtilities.FindIntersectingLink(HeroColorLabel, eventData.pressPosition, Camera.main);
            // A press that hits no link returns a negative index, and the click is ignored.
            if (linkIndex < 0)
            {
                return;
            }

            TMP_LinkInfo linkInfo = HeroColorLabel.textInfo.linkInfo[linkIndex];
            HandleLinkTapped(linkInfo.link);
        }

        private void HandleLinkTapped(string tappedLink)
        {
            ColorTappedSignal.Dispatch(tappedLink);
        }

        /// <summary>
        /// Shown when an avatar load starts and hidden when the avatar is attached; a panel without
        /// a spinner skips both.
        /// </summary>
        public void SetAssetLoadingSpinnerVisibility(bool visible)
        {
            if (AssetLoadingSpinnerView != null)
            {
                if (visible)
                {
                    AssetLoadingSpinnerView.Show();
                }
                else
                {
                    AssetLoadingSpinnerView.Hide();
                }
            }
        }

        /// <summary>
        /// Each PlayFrame method looks up the Animator on every call and does nothing when there is
        /// none.
        /// </summary>
        public void PlayFrameUnrevealedAnimation()
        {
            Animator viewAnimator = GetComponent <Animator>();
            if (viewAnimator != null)
            {
                viewAnimator.SetTrigger(UnrevealedAnimTrigger);
            }
        }

        public void PlayFrameRevealAnimation()
        {
            Animator viewAnimator = GetComponent <Animator>();
            if (viewAnimator != null)
            {
                viewAnimator.SetTrigger(RevealAnimTrigger);
            }
        }

        public void PlayFrameRevealedAnimation()
        {
            Animator viewAnimator = GetComponent <Animator>();
            if (viewAnimator != null)
            {
                viewAnimator.SetTrigger(RevealedAnimTrigger);
            }
        }

        /// <summary>
        /// With an Animator, onHidden waits for HiddenSignal. Without one, it runs at once, before
        /// this method returns.
        /// </summary>
        public void PlayFrameHideAnimation(Action onHidden)
        {
            // Set before the animator check, so IsHiding is true even when onHidden runs at once.
            HideAnimationStarted = true;
            Animator viewAnimator = GetComponent <Animator>();
            if (viewAnimator != null)
            {
                // AddOnce means each hide request fires its callback only once, on the next hidden
                // event.
                HiddenSignal.AddOnce(onHidden);
                viewAnimator.SetTrigger(HideAnimTrigger);
            }
            else
            {
                onHidden();
            }
        }

        public bool IsHiding()
        {
            return HideAnimationStarted;
        }

        /// <summary>
        /// Uses ExitAnimTrigger; unlike PlayFrameHideAnimation, it neither sets IsHiding nor queues
        /// a callback.
        /// </summary>
        public void PlayFrameHideTextAnimation()
        {
            Animator viewAnimator = GetComponent <Animator>();
            if (viewAnimator != null)
            {
                viewAnimator.SetTrigger(ExitAnimTrigger);
            }
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        public void SetFocusedPanel(bool inFocus)
        {
            PanelFocusSetSignal.Dispatch(inFocus);
        }

        public void ShowLockedMessage(bool shouldShow)
        {
            if (HeroLockedMessageHolder != null)
            {
                HeroLockedMessageHolder.SetActive(shouldShow);
            }
        }

        /// <summary>
        /// A null or unknown heroId finds no record unless a record has the same HeroId, and gives
        /// a zero offset.
        /// </summary>
        private Vector2 GetOffsetForHero(string heroId)
        {
            // With no matching record the avatar keeps its original position, and GetScaleForHero
            // uses AttachedHeroScale alone.
            HeroInspectionPanelAvatarNudge record = HeroSpecificPositioning.Find(arg => arg.HeroId == heroId);
            if(record == null)
            {
              return Vector2.zero;
            }

            return record.Offset;
        }

        /// <summary>
        /// With no record, AttachedHeroScale is returned unchanged; with a record of Scale 1.5 and
        /// AttachedHeroScale 2, the result is 3.
        /// </summary>
        private float GetScaleForHero(string heroId)
        {
            HeroInspectionPanelAvatarNudge record = HeroSpecificPositioning.Find(arg => arg.HeroId == heroId);
            if(record == null)
            {
              return AttachedHeroScale;
            }

            return AttachedHeroScale * record.Scale;
        }
    }

    /// <summary>
    /// Loads the inspected hero's avatar and superpower card frames into the view, and routes
    /// avatar audio by panel focus.
    /// </summary>
    public class HeroInspectionPanelViewMediator : Mediator
    {
        /// <summary>
        /// Injected dependencies expose only setters publicly; their getters are private to this
        /// mediator.
        /// </summary>
        [Inject]
        public HeroInspectionPanelView View { private get; set; }

        [Inject]
        public HeroDataService HeroDataService { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        [Inject]
        public HeroViewFromGuidFactory HeroViewFromGuidFactory { private get; set; }

        [Inject]
        public SoundManagerInterface SoundManager { private get; set; }

        [Inject]
        public ShowCardColorDescriptionSignal ShowCardColorDescriptionSignal { private get; set; }

        [Inject]
        public ShowCardInspectionOverlaySignal ShowCardInspectionOverlaySignal { private get; set; }

        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        [Inject]
        public CardDataProvider CardDataProvider { private get; set; }

        [Inject]
        public GameObjectInstantiator GameObjectInstantiator { private get; set; }

        /// <summary>
        /// Hero currently shown; the avatar load callback reads it when the load completes.
        /// </summary>
        private string HeroId;
        /// <summary>
        /// Asset id of the hero whose avatar is loaded or loading; null once unloaded, so
        /// UnloadAttachedHero does nothing.
        /// </summary>
        private string HeroAssetId;
        /// <summary>
        /// Latest created avatar, kept for focus-driven audio. After the avatar is destroyed,
        /// Unity's overloaded null comparison makes SetAudioForAvatar skip it.
        /// </summary>
        private GameObject AvatarGameObject;
        /// <summary>
        /// Non-null while an avatar load is pending; HandleHeroCreated clears it when the load
        /// completes.
        /// </summary>
        private ResourceLoadRequest ActiveResourceLoadRequest;
        /// <summary>
        /// Every superpower frame built for the current hero, so a hero change can destroy them
        /// all.
        /// </summary>
        private readonly List<GameObject> InstantiatedCardFrames = new List<GameObject>();
        /// <summary>
        /// Starts false, so an avatar that arrives before any focus call is made silent.
        /// </summary>
        private bool InFocus;

        /// <summary>
        /// Each listener added here is removed in OnRemove, so a removed mediator gets no further
        /// view events.
        /// </summary>
        public override void OnRegister()
        {
            View.InspectedHeroChangedSignal.AddListener(HandleInspectedHeroChanged);
            View.TappedSignal.AddListener(HandleTapped);
            View.PanelFocusSetSignal.AddListener(HandleSetFocus);
            View.ColorTappedSignal.AddListener(ShowColorDescription);
        }

        /// <summary>
        /// The pending load is cancelled before the asset is unloaded, so no avatar for the
        /// unloaded asset arrives afterwards.
        /// </summary>
        public override void OnRemove()
        {
            View.InspectedHeroChangedSignal.RemoveListener(HandleInspectedHeroChanged);
            View.TappedSignal.RemoveListener(HandleTapped);
            View.PanelFocusSetSignal.RemoveListener(HandleSetFocus);
            View.ColorTappedSignal.RemoveListener(ShowColorDescription);
            CancelActiveResourceLoadRequest();
            UnloadAttachedHero();
        }

        /// <summary>
        /// For example, the values true, true, false switch audio on once and then off once.
        /// </summary>
        private void HandleSetFocus(bool inFocus)
        {
            // Audio only changes on a real change of focus; repeating the same value does nothing.
            if (inFocus && !InFocus)
            {
                HandleFrameBecameFocused();
            }
            else if (!inFocus && InFocus)
            {
                HandleFrameLostFocus();
            }
            InFocus = inFocus;
        }

        private void HandleFrameLostFocus()
        {
            SetAudioForAvatar(AvatarGameObject, false);
        }

        private void HandleFrameBecameFocused()
        {
            SetAudioForAvatar(AvatarGameObject, true);
        }

        /// <summary>
        /// Sets the aux level to 1 for audible and 0 for silent, on the aux type chosen in the
        /// view.
        /// </summary>
        private void SetAudioForAvatar(GameObject heroGo, bool audible)
        {
            if (heroGo != null)
            {
                SoundManager.SetAudioAux(heroGo, (audible ? 1 : 0), View.AudioAuxType);
            }
        }

        private void HandleTapped()
        {
        }

        private void CancelActiveResourceLoadRequest()
        {
            if(ActiveResourceLoadRequest != null)
            {
                ActiveResourceLoadRequest.Cancel();
            }
        }

        private void HandleInspectedHeroChanged(string newHeroId)
        {
            // The old load is cancelled first so a slow earlier avatar cannot attach itself over
            // the new hero.
            CancelActiveResourceLoadRequest();
            DestroyAttachedHero();
            DestroyAttachedCardFrames();
            HeroId = newHeroId;
            // GetHero must return a config for every id the view is given, or this line throws.
            HeroAssetId = HeroDataService.GetHero(newHeroId).AssetId;
            SetViewValuesForHero(newHeroId);

            // The spinner stays visible until HandleHeroCreated runs for a load that was not
            // cancelled.
            View.SetAssetLoadingSpinnerVisibility(true);
            ActiveResourceLoadRequest = BeginHeroResourceLoadRequest();

            // The view's GameObject must carry an AutomationFindable. For example, hero id H gives
            // the id HeroInspectionPanel_H.
            View.gameObject.GetComponent<AutomationFindable>().AutomationId = "HeroInspectionPanel_" + newHeroId;

            // Frames are built at once, so they appear before the async avatar.
            SetSuperpowerCards();
        }

        private void SetSuperpowerCards()
        {
            // The four attach points are required, but the loop below also indexes them by
            // superpower, so a hero needs no more superpowers than there are points.
            if(View.CardFramePrefab == null || View.SuperpowerAttachPoints.Count < 4)
            {
              return;
            }

            List<int> superpowerIdsSorted = GetSuperpowerCardsSorted();

            // A new cache is made for each hero and loads only that hero's superpower sprites.
            DeckEditorCardSpriteCache spriteCache = new DeckEditorCardSpriteCache(ResourceLoader, CardDataProvider);
            // Sprites are loaded blocking so every frame has its face when it is first configured.
            spriteCache.LoadSpritesBlocking(superpowerIdsSorted);

            // No frame is built for a hero with no superpowers.
            for(int index = 0; index < superpowerIdsSorted.Count; index++)
            {
              int superpowerId = superpowerIdsSorted[index];

              GameObject newGameObject = GameObjectInstantiator.InstantiatePrefabWithoutContextAdd(View.CardFramePrefab.gameObject);
              CollectionCardFrameView newFrame = newGameObject.GetComponent<CollectionCardFrameView>();

              GameObject attachPoint = View.SuperpowerAttachPoints[index];
              newFrame.transform.SetParent(attachPoint.transform, false);

              CardData cardData = CardDataProvider.GetCardData(superpowerId);

              ConfigureCardFrameView(spriteCache.GetSprite(superpowerId), newFrame, cardData);

              // The frame root is tracked, so DestroyAttachedCardFrames removes the whole frame,
              // not just its image.
              InstantiatedCardFrames.Add(newFrame.gameObject);
            }
        }

        /// <summary>
        /// Returns a new list each call, so callers may reorder it freely. For example, [A, P, B]
        /// with P primary becomes [P, A, B].
        /// </summary>
        private List<int> GetSuperpowerCardsSorted()
        {
            HeroConfig heroConfig = HeroDataService.GetHero(HeroId);
            List<int> heroSuperpowers = heroConfig.SuperpowerCardIds;
            List<int> sortingList = new List<int>(heroSuperpowers.Count);

            // If several cards are marked primary, the last one found wins, because the index is
            // overwritten.
            int indexOfPrimary = -1;
            foreach(int superpower in heroSuperpowers)
            {
              sortingList.Add(superpower);

              CardData superpowerData = CardDataProvider.GetCardData(superpower);
              if(superpowerData.IsPrimaryPower)
              {
                indexOfPrimary = sortingList.Count - 1;
              }
            }

            // The primary power moves to slot 0; if it is already first, or none is marked, the
            // order is kept.
            if(indexOfPrimary >= 1)
            {
              int primary = sortingList[indexOfPrimary];
              sortingList.RemoveAt(indexOfPrimary);
              sortingList.Insert(0, primary);
            }

            return sortingList;
        }

        /// <summary>
        /// Every frame is set up as a power, never a fighter; rarity is cast from the card data's
        /// value to RarityValue.
        /// </summary>
        private void ConfigureCardFrameView(Sprite sprite, CollectionCardFrameView view, CardData cardData)
        {
            CollectionCardFrameViewConfiguration cfg = new CollectionCardFrameViewConfiguration
            {
                Faction = cardData.Faction,
                Rarity = (RarityValue) cardData.Rarity,
                Color = cardData.Color,
                IsFighter = false,
                IsPower = true,
                CardFace = sprite
            };

            cfg.Apply(view);

            // The closure captures this card's id; each frame gets one listener, and the frame is
            // destroyed on the next hero change.
            view.OnCardTapped.AddListener(() => { HandleCardTapped(cardData.Id); });

            view.FrameImage.gameObject.transform.localScale = new Vector3(View.CardFrameScale, View.CardFrameScale, View.CardFrameScale);
        }

        /// <summary>
        /// The list is rebuilt from hero data on each tap, not kept from when the frames were
        /// built.
        /// </summary>
        private void HandleCardTapped(int cardId)
        {
            if (View.IsHiding())
            {
                return;
            }

            List<int> superpowerIdsSorted = GetSuperpowerCardsSorted();

            // The primary is rotated from the front to the end of the overlay list, so a list [P,
            // A, B] is shown as [A, B, P].
            superpowerIdsSorted.Add(superpowerIdsSorted[0]);
            superpowerIdsSorted.RemoveAt(0);

            // For example, tapping A with the list now [A, B, P] gives index 0, so the overlay
            // opens on A.
            int tappedSuperpowerIndex = superpowerIdsSorted.FindIndex(arg => arg == cardId);

            List<InspectionItem> inspectionItems = new List<InspectionItem>();

            foreach(int superpowerCardId in superpowerIdsSorted)
            {
              inspectionItems.Add(new InspectionItem(superpowerCardId));
            }

            CardInspectionOverlayConfig config = new CardInspectionOverlayConfig
            {
                InitiallyViewedItemIndex = tappedSuperpowerIndex >= 0 ? tappedSuperpowerIndex : 0,
                ItemsToBeViewed = inspectionItems,
                ShowCrafting = false,
                Wrapping = false
            };

            ShowCardInspectionOverlaySignal.Dispatch(config);
        }

        private ResourceLoadRequest BeginHeroResourceLoadRequest()
        {
            // HeroId is read when the load finishes, not when it starts; an old load is cancelled
            // on hero change, so the two normally match.
            return HeroViewFromGuidFactory.CreateAvatarAsync(HeroAssetId, view => {HandleHeroCreated(HeroId, view);});
        }

        /// <summary>
        /// Order matters: the request is cleared, the avatar is attached, its audio is set from the
        /// current focus, and only then is the spinner hidden.
        /// </summary>
        private void HandleHeroCreated(string heroId, HeroAvatarView view)
        {
            ActiveResourceLoadRequest = null;
            AvatarGameObject = view.GetGameObject();
            view.PlaySelectScreenAnimation();
            View.AttachHero(heroId, view);

            // The new avatar is made audible only if the panel already has focus.
            SetAudioForAvatar(AvatarGameObject, InFocus);

            View.SetAssetLoadingSpinnerVisibility(false);
        }

        /// <summary>
        /// Does nothing when no avatar is attached, so a hero change during a pending load leaves
        /// the asset to the cancelled request.
        /// </summary>
        private void DestroyAttachedHero()
        {
            HeroAvatarView attachedHeroView = View.GetAttachedHero();

            if (attachedHeroView != null)
            {
                GameObject.Destroy(attachedHeroView.GetGameObject());
                View.ClearAttachedHero();
                // This unloads the HeroAssetId current at the time, so it must run before the new
                // asset id is assigned.
                UnloadAttachedHero();
            }
        }

        private void DestroyAttachedCardFrames()
        {
          foreach(GameObject cardGameObject in InstantiatedCardFrames)
          {
            GameObject.Destroy(cardGameObject);
          }

          InstantiatedCardFrames.Clear();
        }

        /// <summary>
        /// Also run from OnRemove, so the current asset is released when the mediator goes away.
        /// </summary>
        private void UnloadAttachedHero()
        {
            // HeroAssetId is cleared after unloading, so a second call does not unload the asset
            // twice.
            if (!string.IsNullOrEmpty(HeroAssetId))
            {
                ResourceLoader.UnloadAsset(HeroAssetId);
            }

            HeroAssetId = null;
        }

        /// <summary>
        /// Name, description, colours and the locked state are all set at once on each hero change,
        /// before the avatar loads.
        /// </summary>
        private void SetViewValuesForHero(string heroId)
        {
            string name = LocalizationMapper.TranslateString(HeroTextConstants.GetNameLocKey(heroId));
            View.SetText(name);

            HeroConfig heroData = HeroDataService.GetHero(heroId);

            string description = LocalizationMapper.TranslateString( heroData.DescriptionLocTag );
            View.SetFlavorText(description);

            List<CardColor> colors = GetIndividualColorsFromCombined( heroData.Colors );
            // A hero with no colours leaves the colour views as they were.
            if( colors.Count > 0 )
            {
              // For example, a hero with three colour flags shows only the first two in enum
              // order, and a one-colour hero passes the same colour twice.
              View.SetHeroColors( colors[0], (colors.Count > 1) ? colors[1] : colors[0], LocalizationMapper );
            }

            if(View.ShouldShowLockedMessageIfLocked)
            {
              PlayerInventory inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
              // Locked means the hero is missing from the local player's inventory heroes.
              bool unlocked = PlayerInventoryUtility.HasHero(heroId, inventory.Heroes);

              View.ShowLockedMessage(!unlocked);
            }
            else
            {
              View.ShowLockedMessage(false);
            }
        }

        /// <summary>
        /// Flags are read in declared enum order. A declared value that combines several flags is
        /// also added whenever it shares any bit with combinedColor.
        /// </summary>
        private List<CardColor> GetIndividualColorsFromCombined(CardColor combinedColor)
        {
          List<CardColor> outputList = new List<CardColor>();
          foreach(System.Object enumVal in Enum.GetValues(typeof(CardColor)))
          {
            // Each single enum value present in the combined flags is added, in enum order; None
            // matches nothing.
            if(((combinedColor & (CardColor)enumVal) != CardColor.None))
            {
              outputList.Add((CardColor)enumVal);
            }
          }

          return outputList;
        }

        /// <summary>
        /// Enum.Parse throws an ArgumentException for a string that is not a CardColor name, so
        /// link ids must come only from GenerateColorLink.
        /// </summary>
        private void ShowColorDescription(string color)
        {
            // The link id was written from the enum name in GenerateColorLink, so the parse gets
            // it back.
            CardColor cardColor = (CardColor)Enum.Parse( typeof(CardColor), color );
            ShowCardColorDescriptionSignal.Dispatch( cardColor );
        }
    }
}
