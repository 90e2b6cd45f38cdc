/*
 * Unity component that presents one player's hero, life, sun and hand, and builds that player's
 * effect animations for damage, healing, blocking, sun changes and ability changes. Most calls
 * delegate to the HeroView, LifeViewComponent and SunView fields, which are hidden in the
 * inspector and must be assigned before use. SetNextMeterValue queues block meter charges, and the
 * damage and block animation builders later dequeue them, so meter updates are paired with those
 * animations in the order they were queued. SetData must run before any animation is built so each
 * animation carries the right player id.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using UnityEngine;

namespace BravoNor.Game
{
    public class PlayerViewComponent : MonoBehaviour, PositionedTarget, AbilityGrantableTarget, HealthTarget, PlayerTarget, PlayerView
    {
        public NonEntityViewId SunViewId = NonEntityViewId.AllySunCounter;
        /// <summary>
        /// Returned by IsLocal; it decides which side this player counts as when target positions
        /// and the final blow animation are worked out.
        /// </summary>
        public bool Local;

        public NonEntityViewId LifeViewId = NonEntityViewId.AllyLife;
        public Transform DamagePosition;

        public NonEntityViewId HandViewId = NonEntityViewId.AllyHand;
        public Transform HeroPosition;

        [HideInInspector]
        public HeroView HeroView;

        [HideInInspector]
        public SunCountView SunView;

        [HideInInspector]
        public LifeViewComponent LifeViewComponent;

        [HideInInspector]
        public HandView HandView;

        /// <summary>
        /// Taken from the player entity in SetData and copied into every player animation; it stays
        /// 0 until SetData runs.
        /// </summary>
        private int PlayerId;

        /// <summary>
        /// Pending meter charges fed by SetNextMeterValue. A damage animation consumes one only
        /// when one is present, while every block animation dequeues one without checking.
        /// </summary>
        private readonly BlockMeterChargeQueue MeterValueQueue = new BlockMeterChargeQueue();

        public void SetIdle(IdleType idleType)
        {
            HeroView.SetIdle(idleType);
        }

        public void StopThinking()
        {
            HeroView.StopThinking();
        }

        public void HeadNod()
        {
            HeroView.HeadNod();
        }

        public void Celebrate()
        {
            HeroView.Celebrate();
        }

        public void Whoa()
        {
            HeroView.Whoa();
        }

        public void PrimaryPowerActivate()
        {
            HeroView.PrimaryPowerActivate();
        }

        public void SecondaryPowerActivate()
        {
            HeroView.SecondaryPowerActivate();
        }

        public int GetPlayerId()
        {
            return PlayerId;
        }

        public Vector3 GetDamagePosition()
        {
            return DamagePosition.position;
        }

        public void SetHealth(int knownHealth)
        {
            LifeViewComponent.SetHealth(knownHealth);
        }

        /// <summary>
        /// Returns a lane-based position only when the attacker is on the other side from this
        /// player and a lane is known; otherwise it returns the fixed DamagePosition. Example: this
        /// player is local, a remote card attacks from lane L and location is null, so the sides
        /// differ, attackerLane is L, and the position comes from utils for lane L. A same-side
        /// attacker always gets DamagePosition.
        /// </summary>
        public Vector3 GetTargetPosition(CardView attacker, LaneViewController location, DamageVisualUtility utils)
        {
            var attackerLane = utils.GetLaneViewForCard(attacker);
            var attackerIsLocalPlayer = utils.IsAttackerLocal(attacker);
            var isThisPlayerLocalPlayer = IsLocal();
            // True when this player and the attacker are both local or both remote, meaning the
            // attacker is on this player's own side.
            var isThisPlayerLocalPlayerThatAttacked = isThisPlayerLocalPlayer == attackerIsLocalPlayer;
            var isAttackerAttackingPlayerLanes = attackerLane != null || !(null == location);
            var isAttackingCrossDeployedCard = !isThisPlayerLocalPlayerThatAttacked && isAttackerAttackingPlayerLanes;
            if (isAttackingCrossDeployedCard)
            {
                // An explicit location takes priority over the attacker's own lane.
                var damageLocation = location ?? attackerLane;
                return utils.GetDamageTargetPosition(damageLocation, isThisPlayerLocalPlayer);
            }

            return DamagePosition.position;
        }

        /// <summary>
        /// Must be called before any animation is created. It stores the id those animations use
        /// and passes the entity on to the life view.
        /// </summary>
        public void SetData(Entity playerEntity)
        {
            PlayerId = playerEntity.Id;
            LifeViewComponent.SetData(playerEntity);
        }

        public HeroView GetHeroView()
        {
            return HeroView;
        }

        public LifeView GetLifeView()
        {
            return LifeViewComponent;
        }

        /// <summary>
        /// Builds the player damage animation. It attaches a meter charge animation when a charge
        /// is queued, and it wraps the result in a final blow group when the health after the hit
        /// is zero or less. Example: damage 3 with absoluteHealth 0 returns a group rather than the
        /// bare damage animation.
        /// </summary>
        public EffectAnimation CreateTakeDamageAnimation(EffectAnimationFactory factory, int damage, int absoluteHealth, bool skipAvatarAnimation)
        {
            var damageAnimation = factory.CreateEffectAnimation<PlayerDamageAnimation>();
            damageAnimation.DamageAmount = damage;
            damageAnimation.Hero = HeroView;
            damageAnimation.Life = LifeViewComponent;
            damageAnimation.PlayerId = PlayerId;
            damageAnimation.SkipAvatarAnimation = skipAvatarAnimation;
            //note: we can't depend on when the meter gets charged do to the nature of blocking
            if (MeterValueQueue.HasNext())
            {
                // A charge is consumed only when one is queued, so damage with no pending meter
                // update leaves BlockMeterAnimation unset.
                AddChargeMeterAnimation(factory, damageAnimation);
            }

            // Get ready for award animation.
            if (absoluteHealth <= 0)
            {
                // Health at or below zero makes this hit fatal, so the returned group holds the
                // damage animation followed by the final blow.
                return CreateFinalBlow(factory, damageAnimation);
            }

            return damageAnimation;
        }

        /// <summary>
        /// Dequeues exactly one charge. A charge that did not charge the meter is still used up,
        /// but no animation is attached for it.
        /// </summary>
        private void AddChargeMeterAnimation(EffectAnimationFactory factory, PlayerDamageAnimation anim)
        {
            var blockMeterCharge = MeterValueQueue.Dequeue();
            if (blockMeterCharge.ChargedTheMeter())
            {
                var activateMeterAnimation = CreateChargeMeterAnimation(factory, blockMeterCharge.MeterValue, blockMeterCharge.ChargeAmount);
                anim.BlockMeterAnimation = activateMeterAnimation;
            }
        }

        /// <summary>
        /// The final blow flag is taken from IsLocal, so the group depends on which side this
        /// player is on.
        /// </summary>
        private EffectAnimation CreateFinalBlow(EffectAnimationFactory factory, EffectAnimation takeDamageAnimation)
        {
            var group = factory.CreateEffectAnimation<EffectAnimationGroup>();
            group.AddAnimation(takeDamageAnimation);
            var finalBlowAnimation = factory.CreateEffectAnimation<FinalBlowEffectAnimation>();
            finalBlowAnimation.IsLocalPlayer = IsLocal();
            group.AddAnimation(finalBlowAnimation);
            return group;
        }

        public EffectAnimation CreateHealAnimation(EffectAnimationFactory factory, int healAmount)
        {
            var recoverHealthAnimation = factory.CreateEffectAnimation<PlayerHealAnimation>();
            recoverHealthAnimation.PlayerId = PlayerId;
            recoverHealthAnimation.Hero = HeroView;
            recoverHealthAnimation.Life = LifeViewComponent;
            recoverHealthAnimation.HealAmount = healAmount;
            return recoverHealthAnimation;
        }

        public EffectAnimation CreateAbilityGrantedAnimation(EffectAnimationFactory factory, GrantableAbilityType abilityType)
        {
            return AbilityGrantedToHeroAnimationFactory.CreateAbilityGrantedAnimation(factory, abilityType, this);
        }

        public EffectAnimation CreateAbilityRemovedAnimation(EffectAnimationFactory factory, GrantableAbilityType abilityType)
        {
            return AbilityRemovedFromHeroAnimationFactory.CreateAbilityRemovedAnimation(factory, abilityType, this);
        }

        /// <summary>
        /// Dequeues a charge without checking HasNext, so SetNextMeterValue must have queued one
        /// for each block. Only ChargeAmount is used, and it goes to the life view's activate meter
        /// animation rather than to the charge animation.
        /// </summary>
        public EffectAnimation CreateBlockAnimation(EffectAnimationFactory factory, int blocksRemaining)
        {
            var blockAnimation = factory.CreateEffectAnimation<PlayerBlockAnimation>();
            blockAnimation.PlayerId = PlayerId;
            blockAnimation.Life = LifeViewComponent;
            blockAnimation.Hero = HeroView;
            blockAnimation.BlocksRemaining = blocksRemaining;
            var blockMeterCharge = MeterValueQueue.Dequeue();
            var activateMeterAnimation = LifeViewComponent.CreateActivateMeterAnimation(factory, blockMeterCharge.ChargeAmount);
            blockAnimation.BlockMeterAnimation = activateMeterAnimation;
            return blockAnimation;
        }

        public EffectAnimation CreateGainSunAnimation(EffectAnimationFactory factory, int amountGained, int availableSun)
        {
            return SunView.CreateSetAvailableSunAnimation(factory, amountGained, availableSun);
        }

        public EffectAnimation CreateResetSunAnimation(EffectAnimationFactory factory, int availableSun)
        {
            return SunView.CreateResetAvailableSunAnimation(factory, availableSun);
        }

        public EffectAnimation CreateDeductSunAnimation(EffectAnimationFactory factory, DebuffInfo info)
        {
            return SunView.CreateDeductSunAnimation(factory, info);
        }

        /// <summary>
        /// Queues a meter update for the next damage or block animation of this player; see
        /// CreateTakeDamageAnimation and CreateBlockAnimation.
        /// </summary>
        public void SetNextMeterValue(int meterValue, int chargeAmount)
        {
            MeterValueQueue.Enqueue(meterValue, chargeAmount);
        }

        public EffectAnimation CreateChargeMeterAnimation(EffectAnimationFactory factory, int meterValue, int chargeAmount)
        {
            return LifeViewComponent.CreateChargeMeterAnimation(factory, meterValue, chargeAmount);
        }

        public void HandleLose()
        {
            HeroView.HandleLose();
        }

        public void HandleWin()
        {
            HeroView.HandleWin();
        }

        // Targetable view object overrides.
        public GameObject GetGameObject()
        {
            return gameObject;
        }

        public bool IsLocal()
        {
            return Local;
        }

        public bool Overlaps(Vector2 point)
        {
            return HeroView.Overlaps(point);
        }

        public bool HandleCardHover(Vector2 cardPosition)
        {
            return HeroView.HandleCardHover(cardPosition);
        }

        public void SetTargetState(TargetState state)
        {
            HeroView.SetTargetState(state);
        }

        public EntityGestureData CreateGestureData(Vector2 position)
        {
            return HeroView.CreateGestureData(position);
        }
    }
}
