/*
 * Stands in as a card view on the board while doing almost nothing itself. The only state it keeps
 * is the entity id, the card guid and an avatar component looked up in Awake. Overlap, position
 * and getter queries return false, zero or null. Each effect animation factory hands back a
 * NullEffectAnimation made by the supplied factory, and the setters and state handlers have empty
 * bodies. Code that works through the card interfaces can therefore hold it like any card without
 * it drawing, moving or reacting.
 */
using System;
using BravoNor.Common;
using BravoNor.Core.Data;
using UnityEngine;

namespace BravoNor.Game
{
    public class BoardAbilityView : MonoBehaviour, PrecacheableResource, PositionedTarget, AbilityGrantableTarget
    {
        public event EventHandler<CardHoverStateChangedEventArgs> CardHoverStateChanged;
        /// <summary>
        /// Card guid, written by SetCardIdData and read back by GetCardGuid; hidden in the
        /// inspector because it is set at runtime.
        /// </summary>
        [HideInInspector]
        public int Guid;
        /// <summary>
        /// Set only in Awake from the CardAvatarViewComponent on the same GameObject, so it is null
        /// if that component is absent; GetAvatar returns this value.
        /// </summary>
        CardAvatarView Avatar;
        /// <summary>
        /// Stays -1 until SetCardIdData runs, so GetCardEntityId reports -1 for a view that has not
        /// been bound to an entity.
        /// </summary>
        [HideInInspector]
        public int EntityId = -1;

        public GameObject NewMarker { get; set; }

        public void Awake()
        {
            // Runs when Unity wakes the object, so the avatar is in place before other members are
            // called.
            Avatar = GetComponent<CardAvatarViewComponent>();
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        public bool Overlaps(Vector2 point)
        {
            // No point is ever inside this view, so overlap checks pass over it.
            return false;
        }
        public Vector3 GetTargetPosition(CardView attacker, LaneViewController location, DamageVisualUtility utils)
        {
            // The world origin is returned whatever the attacker or lane.
            return Vector3.zero;
        }
        public bool HandleCardHover (Vector2 cardPosition)
        {
            return false;
        }

        public void SetTargetState(TargetState state)
        {
        }

        public EntityGestureData CreateGestureData(Vector2 position)
        {
            // A default-constructed gesture data object; the position argument is not used.
            return new EntityGestureData();
        }

        public void SetHealth(int knownHealth)
        {
        }

        public EffectAnimation CreateTakeDamageAnimation(EffectAnimationFactory factory, int damage, int absoluteHealth, bool skipAvatarAnimation)
        {
            // Each animation factory here ignores its arguments and asks the supplied factory for
            // a NullEffectAnimation, so callers still receive an animation object to queue.
            return factory.CreateEffectAnimation<NullEffectAnimation>();
        }

        public EffectAnimation CreateHealAnimation(EffectAnimationFactory factory, int healAmount)
        {
            return factory.CreateEffectAnimation<NullEffectAnimation>();
        }

        public EffectAnimation CreateAbilityGrantedAnimation(EffectAnimationFactory factory, BravoNor.Engine.Components.GrantableAbilityType abilityType)
        {
            return factory.CreateEffectAnimation<NullEffectAnimation>();
        }

        public EffectAnimation CreateAbilityRemovedAnimation(EffectAnimationFactory factory, BravoNor.Engine.Components.GrantableAbilityType abilityType)
        {
            return factory.CreateEffectAnimation<NullEffectAnimation>();
        }

        public EffectAnimation CreateBuffAnimation(EffectAnimationFactory factory, LocalCardChecker localCardChecker, int attackDelta, int healthDelta)
        {
            return factory.CreateEffectAnimation<NullEffectAnimation>();
        }

        public EffectAnimation CreateMoveCardAnimation(EffectAnimationFactory factory, int targetLaneId, int oldLaneId, int orderInNewLane)
        {
            return factory.CreateEffectAnimation<NullEffectAnimation>();
        }
        public EffectAnimation CreateSlowAnimation(EffectAnimationFactory factory)
        {
            return factory.CreateEffectAnimation<NullEffectAnimation>();
        }

        public EffectAnimation CreateTurnIntoGravestoneAnimation(EffectAnimationFactory factory, BravoNor.Engine.EntityState cardState)
        {
            return factory.CreateEffectAnimation<NullEffectAnimation>();
        }

        public void Precache(ResourceCache cacher, Action onCached)
        {
        }


        public int GetCardEntityId()
        {
            return EntityId;
        }

        public int GetCardGuid()
        {
            return Guid;
        }


        /// <summary>
        /// Copies both ids from the engine record; this is the only method here that writes
        /// EntityId and Guid.
        /// </summary>
        public void SetCardIdData(BravoNor.Engine.Records.CardIdData idData)
        {
            EntityId = idData.EntityId;
            Guid = idData.CardGuid;
        }
        public void SetAvatar(CardAvatarView avatar)
        {
        }

        public CardAvatarView GetAvatar()
        {
            return Avatar;
        }

        public void SetFrame(CardFrameView frame)
        {
        }
        public CardFrameView GetFrame()
        {
            // Frame, card back, gravestone, effect manager, dimmer and attack factory getters all
            // return null here, so callers must handle a null result.
            return null;
        }


        public void SetCardBack(CardBackView cardBack)
        {
        }

        public CardBackView GetCardBack()
        {
            return null;
        }

        public void SetTargetIcon(TargetIconView targetIcon)
        {
        }

        public void SetGravestone(GravestoneView gravestone)
        {
        }

        public GravestoneView GetGravestone()
        {
            return null;
        }

        public bool IsGravestone()
        {
            return false;
        }

        public void SetInHandSpriteAsset(string path, Sprite desiredSprite)
        {
        }

        public string GetInHandSpriteAssetPath()
        {
            return null;
        }

        public void AddChild(ViewObject view)
        {
        }

        public CardVisualEffectManager GetVisualEffectManager()
        {
            return null;
        }

        public Dimmer GetDimmer()
        {
            return null;
        }

        public void ResetState()
        {
        }

        public void SetIdleSpeed(float speed)
        {
        }

        public Vector3 GetDesiredScale()
        {
            // Both desired scales are zero vectors.
            return Vector3.zero;
        }
        public Vector3 GetDesiredAvatarScale()
        {
            return Vector3.zero;
        }

        public AttackAnimationFactory GetAttackAnimationFactory()
        {
            return null;
        }

        public void SetPosition(Vector3 position)
        {
        }

        /// <summary>
        /// The load, placement, reveal and state handlers from here on have empty bodies, so
        /// calling them leaves the view unchanged.
        /// </summary>
        public void OnCardLoaded(BravoNor.Core.Utilities.CardData cardData)
        {
        }

        public void HideInHand()
        {
        }

        public void ShowInHand()
        {
        }

        public void ShowForInspection()
        {
        }

        public void TransformOnBoard(CardViewState state)
        {
        }

        public void TurnFaceDownOnBoard(CardViewState state)
        {
        }

        public void HandlePlayedToBoard(CardViewState state)
        {
        }
        public void HandlePlayedToBoardFaceDown(CardViewState state)
        {
        }
        public void HandleDiedAsGravestone(Action startRevealAction)
        {
        }

        public void HandleShownAsProgressionNode()
        {
        }

        public void HandlePlayedAsOneTimeEffect(bool isLocalPlayerPlants)
        {
        }
        public void HandleAbilityGranted(BravoNor.Engine.Components.GrantableAbilityType type)
        {
        }
        public void HandleAbilityRemoved(BravoNor.Engine.Components.GrantableAbilityType type)
        {
        }

        public void TurnIntoLane()
        {
        }

        public void Reveal()
        {
        }
        public void SetIsOverActiveTarget(bool isOverTarget)
        {
        }

        public void SetPlayable(bool isPlayable)
        {
        }

        public void ModifySunCost(int delta)
        {
        }

        public void CardReveal()
        {
        }

        public void SetIsCardHoveringOver(bool isHoveredOver)
        {
        }
    }
}
