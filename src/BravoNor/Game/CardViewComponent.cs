/*
 * Assembles one card from separate sub-views and switches its look as the card moves between
 * states. Each Set method stores a sub-view and snaps it onto its attachment point through
 * ReparentGameObject, and the state methods such as ShowInHand, HandlePlayedToBoard and
 * HandleTurnFaceDownOnBoard then show or hide those sub-views, the in-hand sprite and the dimmer.
 * Most state methods skip sub-views that were never set, but ResetState, SetIdleSpeed,
 * ModifySunCost, TurnIntoLane and a few others use Frame or Avatar directly, so those must be set
 * first. The Create...Animation methods build effect animations from the factory they are given
 * and fill them with this card's id, frame or avatar. SetFrame hooks reveal callbacks onto the
 * frame's animator listener, and OnDestroy removes them.
 */
using System;
using BravoNor.Common;
using BravoNor.Engine.Components;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Root view of one card. It attaches avatar, frame, card back, target icon and gravestone
    /// under fixed attachment points and switches them between hand, board, facedown, gravestone
    /// and inspection states. Dimmer and collider are required because playability dimming and hit
    /// testing use them directly.
    /// </summary>
    [RequireComponent(typeof(Dimmer))]
    [RequireComponent(typeof(BoxCollider2D))]
    public class CardViewComponent : View, PrecacheableResource, PositionedTarget, AbilityGrantableTarget, CardTarget, HealthTarget, CardView, TargetableViewObject, ViewObject
    {
        /// <summary>
        /// Starts with an empty handler, so raising the event needs no null check.
        /// </summary>
        public event EventHandler<CardHoverStateChangedEventArgs> CardHoverStateChanged =
            (a, b) => { };

        /// <summary>
        /// Attachment points that the Set methods parent sub-views under. VisualAttachment is also
        /// scaled by AvatarShrink in board states, which shrinks the avatar inside it. InHandSprite
        /// is toggled directly by the state methods.
        /// </summary>
        public GameObject VisualAttachment;
        public GameObject FrameAttachment;
        public GameObject CardBackAttachment;
        public GameObject TargetIconAttachment;
        public GameObject GravestoneAttachment;
        public GameObject InHandSprite;

        /// <summary>
        /// GetTargetPosition returns this transform's world position, so damage visuals aim here.
        /// </summary>
        public Transform DamagePosition;

        /// <summary>
        /// Toggled by SetPlayable and skipped when unassigned. OverActiveTargetOverlay below is
        /// likewise optional and is also switched by the reveal callbacks.
        /// </summary>
        public GameObject PlayableOverlay;
        public GameObject OverActiveTargetOverlay;

        /// <summary>
        /// Both signals carry no payload. They fire from StartFullscreenAnimation and
        /// StopFullscreenAnimation, and only listeners added to them hear of it.
        /// </summary>
        public strange.extensions.signal.impl.Signal FullscreenStartSignal =
            new strange.extensions.signal.impl.Signal();

        public strange.extensions.signal.impl.Signal FullscreenStopSignal =
            new strange.extensions.signal.impl.Signal();

        /// <summary>
        /// Returned by GetDesiredScale for callers to apply. This class never sets its own scale
        /// from it.
        /// </summary>
        public Vector3 DesiredScale = new Vector3(0.3f, 0.3f, 0.3f);

        // This value represents the desired post dim color after a multiplicative dim has taken place. ie targeting. It helps us set
        // greyed out cards after a targeting effect occurs.
        public float DimPercentage = 0.5f;

        /// <summary>
        /// Avatar scale used whenever the card sits on the board, is revealed, or dies as a
        /// gravestone.
        /// </summary>
        private readonly Vector3 AvatarShrink = new Vector3(0.75f, 0.75f, 0.75f);
        /// <summary>
        /// One manager per card, created with the component and handed out by
        /// GetVisualEffectManager.
        /// </summary>
        private readonly CardVisualEffectManager VisualEffects = new CardVisualEffectManager();

        private CardAvatarView Avatar;
        private CardFrameView Frame;
        private CardBackView CardBack;
        private TargetIconView TargetIcon;
        private GravestoneView Gravestone;
        private BoxCollider2D Collider;
        private Dimmer Dimmer;
        /// <summary>
        /// Keeps the last SetIsOverActiveTarget value, so the glow can be restored when a reveal
        /// animation ends after it was forced off.
        /// </summary>
        private bool ShouldGlowInHand = false;
        /// <summary>
        /// Kept next to the sprite so callers can tell which in-hand asset is showing without
        /// reading the renderer.
        /// </summary>
        private string InHandAssetPath;
        private CardAbilityGrantedAnimationFactory AbilityGrantedAnimationFactory;
        private CardAbilityRemovedAnimationFactory AbilityRemovedAnimationFactory;

        /// <summary>
        /// Entity id of this card in the match. It goes into gesture data and the slow, gravestone
        /// and move animations.
        /// </summary>
        [HideInInspector]
        public int CardId;

        /// <summary>
        /// Card guid, as opposed to the entity id above. Both are set together by SetCardIdData.
        /// </summary>
        [HideInInspector]
        public int Guid;


        /// <summary>
        /// The ability animation factories are built here with this card, so they exist before any
        /// Create...Animation call.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            Collider = GetComponent<BoxCollider2D>();
            Dimmer = GetComponent<Dimmer>();
            AbilityGrantedAnimationFactory = new CardAbilityGrantedAnimationFactory(this);
            AbilityRemovedAnimationFactory = new CardAbilityRemovedAnimationFactory(this);
        }

        protected override void OnDestroy()
        {
            // Removes the reveal callbacks that SetFrame added to the frame's listener so they do
            // not outlive this card.
            this.UnregisterCardRevealCallbacks();
            base.OnDestroy();
        }

        public int GetCardEntityId()
        {
            return CardId;
        }

        public int GetCardGuid()
        {
            return Guid;
        }

        public void SetCardIdData(Engine.Records.CardIdData idData)
        {
            CardId = idData.EntityId;
            Guid = idData.CardGuid;
        }

        /// <summary>
        /// The callback is passed on to the avatar, which decides when it fires.
        /// </summary>
        public void Precache(ResourceCache cache, Action onCached)
        {
            if (Avatar != null)
            {
                Avatar.Precache(cache, onCached);
            }
            else
            {
                // With no avatar, the callback still runs at once so callers waiting on precaching
                // are not left hanging.
                onCached();
            }
        }

        /// <summary>
        /// With no frame the health value is dropped.
        /// </summary>
        public void SetHealth(int knownHealth)
        {
            if (Frame != null)
            {
                Frame.SetHealth(knownHealth);
            }
        }

        /// <summary>
        /// The attacker, lane and utility arguments are ignored. Every attack aims at
        /// DamagePosition.
        /// </summary>
        public Vector3 GetTargetPosition(CardView attacker, LaneViewController lane, DamageVisualUtility utils)
        {
            return DamagePosition.position;
        }

        public void SetAvatar(CardAvatarView avatar)
        {
            Avatar = avatar;
            // Only the avatar keeps its own prefab scale. The frame, card back, icon and
            // gravestone are reset to unit scale under their attachment.
            ReparentGameObject(Avatar.GetGameObject(), VisualAttachment, true);
        }

        public CardAvatarView GetAvatar()
        {
            return Avatar;
        }

        public void SetFrame(CardFrameView frame)
        {
            Frame = frame;
            ReparentGameObject(Frame.GetGameObject(), FrameAttachment, false);
            // The reveal callbacks need the frame's animator listener, so they can only be
            // registered once a frame is set.
            this.RegisterCardRevealCallbacks();
        }

        public CardFrameView GetFrame()
        {
            return Frame;
        }

        public void SetCardBack(CardBackView cardBack)
        {
            CardBack = cardBack;
            ReparentGameObject(CardBack.GetGameObject(), CardBackAttachment, false);
        }

        public CardBackView GetCardBack()
        {
            return CardBack;
        }

        public void SetTargetIcon(TargetIconView targetIcon)
        {
            TargetIcon = targetIcon;
            ReparentGameObject(TargetIcon.GetGameObject(), TargetIconAttachment, false);
        }

        /// <summary>
        /// Like the other sub-views, the gravestone is reset to unit scale at its attachment point.
        /// </summary>
        public void SetGravestone(GravestoneView gravestone)
        {
            Gravestone = gravestone;
            ReparentGameObject(gravestone.GetGameObject(), GravestoneAttachment, false);
        }

        public GravestoneView GetGravestone()
        {
            return Gravestone;
        }

        /// <summary>
        /// True only when a gravestone is set and reports itself visible. A card that has a hidden
        /// gravestone counts as not a gravestone.
        /// </summary>
        public bool IsGravestone()
        {
            return Gravestone != null && Gravestone.IsVisible();
        }

        /// <summary>
        /// InHandSprite must carry a SpriteRenderer. The path is stored only for
        /// GetInHandSpriteAssetPath.
        /// </summary>
        public void SetInHandSpriteAsset(string path, Sprite newSprite)
        {
            var renderer = GetInHandSpriteRenderer();
            renderer.sprite = newSprite;
            InHandAssetPath = path;
        }

        public string GetInHandSpriteAssetPath()
        {
            return InHandAssetPath;
        }

        private SpriteRenderer GetInHandSpriteRenderer()
        {
            return InHandSprite.GetComponent<SpriteRenderer>();
        }

        /// <summary>
        /// Any added child is snapped to this card's origin at unit scale, the same way as the
        /// non-avatar sub-views.
        /// </summary>
        public void AddChild(ViewObject view)
        {
            ReparentGameObject(view.GetGameObject(), gameObject, false);
        }

        public CardVisualEffectManager GetVisualEffectManager()
        {
            return VisualEffects;
        }

        public Dimmer GetDimmer()
        {
            return Dimmer;
        }

        /// <summary>
        /// Frame and Avatar are used without null checks, so both must be set before a reset.
        /// </summary>
        public void ResetState()
        {
            Frame.ResetState();
            Avatar.ResetState();
            // Persistent visuals are hidden and their components destroyed, so a reused card
            // starts with none left from earlier effects.
            this.ResetPersistentVisuals();
        }

        private void ResetPersistentVisuals()
        {
            PersistentVisual[] components = GetComponents<PersistentVisual>();
            foreach (PersistentVisual visual in components)
            {
                visual.Hide();
                Destroy((Component)visual);
            }
        }

        /// <summary>
        /// Needs an avatar, unlike most methods here.
        /// </summary>
        public void SetIdleSpeed(float speed)
        {
            Avatar.SetIdleSpeed(speed);
        }

        public void SetPosition(Vector3 position)
        {
            gameObject.transform.position = position;
        }

        /// <summary>
        /// With no frame the card data is skipped, but the renderers are still gathered again.
        /// </summary>
        public void OnCardLoaded(Core.Utilities.CardData cardData)
        {
            SetFrameValuesFromCardData(cardData);
            // Renderers are gathered again after the frame values change, so the dimmer covers any
            // new sprites.
            Dimmer.ScrapeRenderers();
        }

        public TargetIconView GetTargetIcon()
        {
            return TargetIcon;
        }

        public Vector3 GetDesiredScale()
        {
            return DesiredScale;
        }

        public Vector3 GetDesiredAvatarScale()
        {
            return AvatarShrink;
        }

        /// <summary>
        /// Returns null when no avatar is set, so callers must handle a missing factory.
        /// </summary>
        public AttackAnimationFactory GetAttackAnimationFactory()
        {
            return Avatar != null ? Avatar.GetAttackAnimationFactory() : null;
        }

        /// <summary>
        /// The avatar's buff factory builds the animation with this card as its subject. A card
        /// with no avatar yields null instead of an animation.
        /// </summary>
        public EffectAnimation CreateBuffAnimation(EffectAnimationFactory factory, LocalCardChecker localCardChecker, int attackDelta, int healthDelta)
        {
            if (Avatar == null)
            {
                return null;
            }

            BuffAnimationFactory buffAnimationFactory = Avatar.GetBuffAnimationFactory();
            return buffAnimationFactory.CreateBuffAnimation(factory, localCardChecker, this, attackDelta, healthDelta);
        }

        /// <summary>
        /// Uses the entity id, not the guid, so the move animation finds this card by its match
        /// identity.
        /// </summary>
        public EffectAnimation CreateMoveCardAnimation(EffectAnimationFactory factory, int targetLaneId, int oldLaneId, int orderInNewLane)
        {
            var animation = factory.CreateEffectAnimation<MoveCardToLaneAnimation>();
            animation.SetData(GetCardEntityId(), targetLaneId, oldLaneId, orderInNewLane);

            return animation;
        }

        /// <summary>
        /// The animation works on the frame captured here. If no frame is set yet it receives null.
        /// </summary>
        public EffectAnimation CreateHealAnimation(EffectAnimationFactory factory, int healAmount)
        {
            var animation = factory.CreateEffectAnimation<CardHealAnimation>();
            animation.Frame = Frame;
            animation.HealAmount = healAmount;

            return animation;
        }

        public EffectAnimation CreateAbilityGrantedAnimation(EffectAnimationFactory factory, GrantableAbilityType abilityType)
        {
            return AbilityGrantedAnimationFactory.CreateAnimation(factory, abilityType);
        }

        public EffectAnimation CreateAbilityRemovedAnimation(EffectAnimationFactory factory, GrantableAbilityType abilityType)
        {
            return AbilityRemovedAnimationFactory.CreateAnimation(factory, abilityType);
        }

        public EffectAnimation CreateSlowAnimation(EffectAnimationFactory factory)
        {
            var animation = factory.CreateEffectAnimation<SlowEffectAnimation>();
            animation.CardId = CardId;
            return animation;
        }

        public EffectAnimation CreateTurnIntoGravestoneAnimation(EffectAnimationFactory factory, Engine.EntityState cardState)
        {
            var animation = factory.CreateEffectAnimation<TurnIntoGravestoneAnimation>();
            animation.CardId = CardId;
            animation.CardState = cardState;
            return animation;
        }

        /// <summary>
        /// The animation gets this card's frame and avatar as they are now, so sub-views set later
        /// are not seen by it.
        /// </summary>
        public EffectAnimation CreateTakeDamageAnimation(EffectAnimationFactory factory, int damage, int absoluteHealth, bool skipAvatarAnimation)
        {
            var animation = factory.CreateEffectAnimation<CardDamageAnimation>();
            animation.Frame = Frame;
            animation.Avatar = Avatar;
            animation.DamageAmount = damage;
            animation.SkipAvatarAnimation = skipAvatarAnimation;

            return animation;
        }

        /// <summary>
        /// For example, DisplayAttack 3 calls SetInitialAttack(3), while 0 or a negative value
        /// calls HideAttack. Health, cost and color are always applied. Rarity is cast to the
        /// engine's RarityValue for the sprite lookup.
        /// </summary>
        private void SetFrameValuesFromCardData(Core.Utilities.CardData cardData)
        {
            if (Frame == null)
            {
                return;
            }

            // A display attack of zero or less hides the attack stat instead of showing 0.
            if (cardData.DisplayAttack > 0)
            {
                Frame.SetInitialAttack(cardData.DisplayAttack);
            }
            else
            {
                Frame.HideAttack();
            }

            Frame.SetInitialHealth(cardData.DisplayHealth);
            Frame.SetSunCost(cardData.DisplaySunCost);
            Frame.SetColor(cardData.Color);

            var frameSpriteData = new CardFrameSpriteData
            {
                Faction = cardData.Faction,
                Rarity = (Engine.Components.RarityValue)cardData.Rarity,
                Set = cardData.Set,
                IsFighter = cardData.IsFighter,
                IsPower = cardData.IsPower
            };
            Frame.SetFrameSprites(frameSpriteData);
        }

        /// <summary>
        /// Shows the card back in its hand state and hides the face. The dimmer is left as it was.
        /// </summary>
        public void HideInHand()
        {
            if (Frame != null)
            {
                Frame.Hide();
            }

            if (Avatar != null)
            {
                Avatar.Hide();
            }

            if (CardBack != null)
            {
                CardBack.ShowInHand();
            }

            InHandSprite.SetActive(false);
        }

        /// <summary>
        /// The avatar stays hidden in hand because the frame and in-hand sprite show the card's
        /// face there.
        /// </summary>
        public void ShowInHand()
        {
            if (Avatar != null)
            {
                Avatar.Hide();
            }

            if (Frame != null)
            {
                Frame.ShowInHand();
            }

            InHandSprite.SetActive(true);
            this.PlayCardBackToBoard();
            // Only the hand state enables dimming; every board state turns it off.
            EnableDimmer();
        }

        /// <summary>
        /// Only the avatar and frame change; the dimmer and card back keep their current state.
        /// </summary>
        public void ShowForInspection()
        {
            if (Avatar != null)
            {
                Avatar.ShowForInspection();
            }

            if (Frame != null)
            {
                Frame.ShowForInspection();
            }

            InHandSprite.SetActive(false);
        }

        private void PlayCardBackToBoard()
        {
            if (CardBack != null)
            {
                CardBack.HandlePlayedToBoard();
            }
        }

        private void EnableDimmer()
        {
            Dimmer.enabled = true;
        }

        private void DisableDimmer()
        {
            Dimmer.enabled = false;
        }

        /// <summary>
        /// Picks one of two board paths by IsFacedown. Only the face-up path shrinks the avatar.
        /// </summary>
        public void TransformOnBoard(CardViewState state)
        {
            if (state.IsFacedown)
            {
                HandlePlayedToBoardFaceDown(state);
            }
            else
            {
                HandlePlayedToBoard(state);
            }
        }

        public void TurnFaceDownOnBoard(CardViewState state)
        {
            HandleTurnFaceDownOnBoard(state);
        }

        /// <summary>
        /// For example, an avatar whose prefab scale is 2 keeps 2 with preserveScale true, while
        /// any other child becomes 1 under its attachment.
        /// </summary>
        private void ReparentGameObject(GameObject child, GameObject parent, bool preserveScale)
        {
            var originalScale = child.transform.localScale;
            // Setting transform.parent keeps the world position, so the local position and
            // rotation are zeroed afterwards to snap the child onto the attachment point.
            child.transform.parent = parent.transform;
            child.transform.localPosition = Vector3.zero;
            child.transform.localScale = preserveScale ? originalScale : Vector3.one;
            child.transform.localRotation = Quaternion.identity;
        }

        /// <summary>
        /// For example, isPlayable true shows the overlay and targets full brightness 1.0; false
        /// hides it and targets DimPercentage.
        /// </summary>
        public void SetPlayable(bool isPlayable)
        {
            if (PlayableOverlay != null)
            {
                PlayableOverlay.SetActive(isPlayable);
            }

            // Unplayable cards dim to DimPercentage (0.5 by default), not to black.
            Dimmer.SetTarget(isPlayable ? 1.0f : DimPercentage);
        }

        /// <summary>
        /// Needs a frame. ClearDimmer, RecalculateColorValues and ReapplyDimmer must stay in this
        /// order around the cost change.
        /// </summary>
        public void ModifySunCost(int delta)
        {
            // The dim is cleared before the cost changes and reapplied afterwards, so the color
            // values are recalculated from the undimmed look and the dim does not build up.
            Dimmer.ClearDimmer();
            Frame.ModifySunCost(delta);
            Dimmer.RecalculateColorValues();
            Dimmer.ReapplyDimmer();
        }

        public void ClearPlayabilityHighlights()
        {
            // SetPlayable(false) dims to DimPercentage, then the target is set back to 1 so the
            // card ends undimmed.
            SetPlayable(false);
            SetIsOverActiveTarget(false);
            Dimmer.SetTarget(1.0f);
        }

        public void SetTargetState(TargetState state)
        {
            if (TargetIcon != null)
            {
                TargetIcon.SetState(state);
            }
        }

        /// <summary>
        /// The value is kept even when the overlay is missing, so it is still there when
        /// HandleCardRevealExit runs.
        /// </summary>
        public void SetIsOverActiveTarget(bool isOverTarget)
        {
            ShouldGlowInHand = isOverTarget;
            if (null != OverActiveTargetOverlay)
            {
                OverActiveTargetOverlay.SetActive(ShouldGlowInHand);
            }
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        /// <summary>
        /// The point must be in world space because the 2D collider tests it directly.
        /// </summary>
        public bool Overlaps(Vector2 point)
        {
            return Collider.OverlapPoint(point);
        }

        /// <summary>
        /// The event is raised on every call, hovered or not, so listeners also get the distance
        /// while the pointer is off the card. The return value is the overlap test alone.
        /// </summary>
        public bool HandleCardHover(Vector2 cardPosition)
        {
            bool hoverOver = Overlaps(cardPosition);
            // The distance is measured from the collider's centre in world space.
            float distance = Vector2.Distance(Collider.bounds.center, cardPosition);

            CardHoverStateChanged(this, new CardHoverStateChangedEventArgs(distance, hoverOver));

            return hoverOver;
        }

        public void HandleAbilityGranted(GrantableAbilityType abilitType)
        {
            Avatar.HandleAbilityGranted(abilitType);
        }

        public void HandleAbilityRemoved(GrantableAbilityType abilityType)
        {
            this.Avatar.HandleAbilityRemoved(abilityType);
        }

        /// <summary>
        /// Needs a target icon.
        /// </summary>
        public void SetIsCardHoveringOver(bool isHoveredOver)
        {
            TargetIcon.IsHoveredOver = isHoveredOver;
        }

        /// <summary>
        /// The position is ignored; the gesture only names this card's entity id.
        /// </summary>
        public EntityGestureData CreateGestureData(Vector2 position)
        {
            return new EntityGestureData
            {
                TargetEntity = CardId,
            };
        }

        /// <summary>
        /// The avatar and frame switch to their board look, and the frame gets the lane's ground
        /// sprite. The in-hand sprite is hidden and dimming is turned off.
        /// </summary>
        public void HandlePlayedToBoard(CardViewState state)
        {
            VisualAttachment.transform.localScale = AvatarShrink;

            if (Avatar != null)
            {
                Avatar.HandlePlayedToBoard();
            }

            if (Frame != null)
            {
                Frame.HandlePlayedToBoard();
                Frame.SetGroundSprite(state.LaneType);
            }

            InHandSprite.SetActive(false);
            PlayCardBackToBoard();
            DisableDimmer();
        }

        /// <summary>
        /// Shows the gravestone and facedown frame for this lane and hides the avatar.
        /// VisualAttachment is not rescaled here.
        /// </summary>
        public void HandlePlayedToBoardFaceDown(CardViewState state)
        {
            if (Gravestone != null)
            {
                Gravestone.Show(state);
            }

            if (Frame != null)
            {
                Frame.ShowFacedown();
                Frame.SetGroundSprite(state.LaneType);
            }

            if (CardBack != null)
            {
                CardBack.HandlePlayedToBoard();
            }

            InHandSprite.SetActive(false);

            if (Avatar != null)
            {
                Avatar.Hide();
            }

            DisableDimmer();
        }

        /// <summary>
        /// The avatar is shrunk before the gravestone hides, so the card uncovered by the reveal
        /// already has its board size.
        /// </summary>
        public void HandleDiedAsGravestone(Action startRevealAction)
        {
            if (Gravestone != null)
            {
                VisualAttachment.transform.localScale = AvatarShrink;
                // The reveal action runs once, when the gravestone reports its reveal has started.
                // Without a gravestone it runs at once.
                Gravestone.GetStartRevealSignal()
                          .AddOnce(startRevealAction);
                Gravestone.Hide();
            }
            else
            {
                startRevealAction();
            }
        }

        /// <summary>
        /// Like the facedown play path, but the card back is left as it was and the ground sprite
        /// is not set again.
        /// </summary>
        public void HandleTurnFaceDownOnBoard(CardViewState state)
        {
            if (Gravestone != null)
            {
                Gravestone.Show(state);
            }

            if (Frame != null)
            {
                Frame.ShowFacedown();
                // Text elements are hidden on a facedown turn, which does not happen when the card
                // is played facedown.
                Frame.SetTextElementVisibility(false, true);
            }

            if (Avatar != null)
            {
                Avatar.Hide();
            }

            DisableDimmer();
        }

        /// <summary>
        /// The whole frame object is deactivated, not just hidden, and the dimmer is left as it
        /// was.
        /// </summary>
        public void HandleShownAsProgressionNode()
        {
            VisualAttachment.transform.localScale = AvatarShrink;

            if (Avatar != null)
            {
                Avatar.PlayIdle();
            }

            InHandSprite.SetActive(false);

            if (Frame != null)
            {
                Frame.GetGameObject().SetActive(false);
            }
        }

        public void HandleCardBecameEffectSource()
        {
        }

        /// <summary>
        /// Avatar and Frame are used without null checks, so both must be set.
        /// </summary>
        public void HandlePlayedAsOneTimeEffect(bool isLocalPlayerPlants)
        {
            InHandSprite.SetActive(false);
            Avatar.PositionAsOneTimeEffect(isLocalPlayerPlants);
            Frame.HandlePlayedToBoard();
        }

        /// <summary>
        /// Needs both a frame and an avatar.
        /// </summary>
        public void TurnIntoLane()
        {
            Frame.TurnIntoLane();
            Avatar.TurnIntoLane();
        }

        /// <summary>
        /// Switches a card to its face-up board look with the avatar shrunk. Unlike
        /// HandlePlayedToBoard it does not set a ground sprite or turn off the dimmer.
        /// </summary>
        public void Reveal()
        {
            if (Frame != null)
            {
                Frame.Reveal();
            }

            VisualAttachment.transform.localScale = AvatarShrink;

            if (Avatar != null)
            {
                Avatar.HandlePlayedToBoard();
            }

            InHandSprite.SetActive(false);
        }

        /// <summary>
        /// Starts only the frame's reveal. The in-hand sprite hidden here is shown again by
        /// HandleCardRevealExit when the reveal state ends. With no frame nothing changes.
        /// </summary>
        public void CardReveal()
        {
            if (Frame != null)
            {
                Frame.CardReveal();
                InHandSprite.SetActive(false);
            }
        }

        private void HandleCardRevealExit(object sender, Common.StateMachineBehaviourListener.AnimatorEventArgs animatorEventArgs)
        {
            // The in-hand sprite comes back and the hover glow is restored only after the frame's
            // reveal animation ends. While the reveal plays, the glow stays off.
            InHandSprite.SetActive(true);
            if (null != OverActiveTargetOverlay)
            {
                OverActiveTargetOverlay.SetActive(ShouldGlowInHand);
            }
        }

        /// <summary>
        /// Forces the glow off while the reveal plays, without touching ShouldGlowInHand.
        /// </summary>
        private void HandleCardRevealEnter(object sender, Common.StateMachineBehaviourListener.AnimatorEventArgs animatorEventArgs)
        {
            if (null != OverActiveTargetOverlay)
            {
                OverActiveTargetOverlay.SetActive(false);
            }
        }

        /// <summary>
        /// Only called from SetFrame, after Frame is set. A frame without a listener gets no reveal
        /// callbacks, and then the in-hand sprite is not shown again by them.
        /// </summary>
        private void RegisterCardRevealCallbacks()
        {
            StateMachineBehaviourListener stateChangeListener = Frame.GetStateChangeListener();
            if (stateChangeListener != null)
            {
                // The exit action is registered only once, so setting the frame again does not add
                // it twice. The enter action has no such check.
                if (!stateChangeListener.IsExitActionRegistered(AnimatorStates.CardRevealState.Id))
                {
                    stateChangeListener.RegisterExitAction(AnimatorStates.CardRevealState.Id, this.HandleCardRevealExit);
                }
                stateChangeListener.RegisterEnterAction(AnimatorStates.CardRevealState.Id, this.HandleCardRevealEnter);
            }
        }

        /// <summary>
        /// Guards against a card destroyed before any frame was set, since OnDestroy always calls
        /// this.
        /// </summary>
        private void UnregisterCardRevealCallbacks()
        {
            if (Frame != null && Frame.GetStateChangeListener() != null)
            {
                StateMachineBehaviourListener animatorListener = Frame.GetStateChangeListener();
                animatorListener.UnRegisterExitAction(AnimatorStates.CardRevealState.Id, this.HandleCardRevealExit);
                animatorListener.UnRegisterEnterAction(AnimatorStates.CardRevealState.Id, this.HandleCardRevealEnter);
            }
        }

        /// <summary>
        /// Listeners of FullscreenStartSignal run during this call, before it returns.
        /// </summary>
        public void StartFullscreenAnimation()
        {
            FullscreenStartSignal.Dispatch();
        }

        public void StopFullscreenAnimation()
        {
            FullscreenStopSignal.Dispatch();
        }
    }
}
