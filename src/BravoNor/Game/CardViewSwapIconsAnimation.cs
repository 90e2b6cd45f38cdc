/*
 * Adds or removes one frame icon when an ability is granted or taken away, and plays a short
 * effect on the matching attack or health sprite. The caller sets CardId, GrantableAbilityType and
 * IsRemove before starting. OnStarted does all the work at once and reports completion in the same
 * call. Effects are not awaited; they destroy themselves when their animation ends.
 */
using BravoNor.Utilities;
using UnityEngine;
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
    public class CardViewSwapIconsAnimation : EffectAnimation
    {
        [Inject]
        public EntityViewMapper ViewMap { private get; set; }

        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }

        [Inject]
        public CardViewIconUtils IconUtils { private get; set; }

        /// <summary>
        /// Entity id used to look up the card view in EntityViewMapper.
        /// </summary>
        public int CardId;
        public GrantableAbilityType GrantableAbilityType;
        public bool IsRemove;

        private bool IsComplete;
        private CardView CardView;

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            return true;
        }

        protected override void OnStarted()
        {

            CardView = ViewMap.GetViewObject<CardView>(CardId);
            CardFrameViewComponent cardFrameComponent = CardView.GetFrame() as CardFrameViewComponent;
            // If the frame is not a CardFrameViewComponent, no icon changes, but the animation
            // still completes.
            if (cardFrameComponent != null)
            {
                // Example: Deadly maps to the Deadly type, which is attack-only, so one icon
                // changes and Attack_DeadlyCard plays. An unlisted ability maps to None, so
                // neither branch runs.
                SpecialAbilityType spriteType = CardViewIconUtils.GetSpriteTypeFromGrantableAbilityType(GrantableAbilityType);
                if (IsRemove)
                {

                    // The two checks are independent. A type in both sets would update both
                    // sprites.
                    if (CardViewIconUtils.IsAttackTypeSprite(spriteType))
                    {
                        cardFrameComponent.RemoveAttackSprite(spriteType);
                        CreateEffect(IconUtils.GetAttackRemoveSprite(), cardFrameComponent.AttackSprite);
                    }
                    if (CardViewIconUtils.IsHealthTypeSprite(spriteType))
                    {
                        cardFrameComponent.RemoveHealthSprite(spriteType);
                        CreateEffect(IconUtils.GetHealthRemoveSprite(), cardFrameComponent.HealthSprite);
                    }

                }
                else
                {
                    if (CardViewIconUtils.IsAttackTypeSprite(spriteType))
                    {
                        cardFrameComponent.AddAttackSprite(spriteType);
                        // For SetAttackToOwnHealth the path is empty and CreateEffect skips the
                        // effect. That type never arrives here through the mapping above.
                        CreateEffect(IconUtils.GetPrefabPathForCardBaseSpriteType(spriteType), cardFrameComponent.AttackSprite);
                    }
                    if (CardViewIconUtils.IsHealthTypeSprite(spriteType))
                    {
                        cardFrameComponent.AddHealthSprite(spriteType);
                        CreateEffect(IconUtils.GetPrefabPathForCardBaseSpriteType(spriteType), cardFrameComponent.HealthSprite);
                    }
                }
            }

            // Completion is reported immediately, whether or not anything was changed.
            HandleComplete();
        }

        private void CreateEffect(string animPrefabPath, GameObject parent)
        {
            // An empty path or a missing sprite object means no effect is created, with no error.
            if (string.IsNullOrEmpty(animPrefabPath))
            {
                return;
            }
            if (parent == null)
            {
                return;
            }
            GameObject skillEffect = ResourceInstantiator.InstantiatePrefabWithoutContextAdd(animPrefabPath, parent);
            // Places the effect at the sprite's origin.
            skillEffect.transform.localPosition = Vector3.zero;
            // GetOrAdd avoids a second component if the prefab already carries one.
            skillEffect.GetOrAddComponent<DestroyAfterAnimation>();
        }


        private void HandleComplete()
        {
            IsComplete = true;
            CompleteSignal.Dispatch(this);
        }
    }
}
