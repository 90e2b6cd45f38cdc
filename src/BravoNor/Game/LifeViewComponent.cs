/*
 * Shows one hero's health number and drives its life counter animator and block meter. SetData and
 * SetHealth set the shown value directly. TakeDamage lowers it from the value already shown, while
 * HealDamage re-reads the entity's Health when it can, and each plays a named trigger. The meter
 * methods change nothing themselves: they build effect animations from the given factory, wired to
 * this view's meter and properties, and return them.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using TMPro;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// A hero's health counter and block meter on the board. The health shown changes as the
    /// damage, block and heal animations play, so it can lag behind the rules' health until
    /// they are done. The meter fills in steps of one charge out of MeterMax.
    /// </summary>
    public class LifeViewComponent : strange.extensions.mediation.impl.View, LifeView
    {
        public TextMeshProUGUI HealthText;
        public Animator LifeCounterAnimator;
        public BlockMeterViewComponent BlockMeter;
        public BlockMeterAnimationProperties AnimProperties;
        public GameObject Shield;
        /// <summary>
        /// Charge count that fills the meter, used to turn a meter value into a fill fraction.
        /// </summary>
        public int MeterMax = 8;
        public bool IsLocal;

        public int Health { get; private set; }

        public void SetData(Entity playerEntity)
        {
            var health = playerEntity.GetComponent<Health>();
            if (health != null)
            {
                SetHealth(health.CalculateHealth());
            }
        }

        public void SetHealth(int health)
        {
            Health = health;
            if (HealthText != null)
            {
                HealthText.text = health.ToString();
            }
        }

        public void TakeDamage(int damageAmount)
        {
            // Subtracts from the shown health with no lower bound, so it can go below zero.
            SetHealth(Health - damageAmount);
            SetAnimatorTrigger("Damage");
        }

        public void BlockDamage(int blocksRemaining)
        {
            SetAnimatorTrigger("Block");
        }

        public void HealDamage(Entity playerEntity, int healAmount)
        {
            var health = playerEntity != null ? playerEntity.GetComponent<Health>() : null;
            // Uses the entity's calculated health when it has a Health component. A null entity or
            // a missing component adds healAmount to the shown value instead.
            SetHealth(health != null ? health.CalculateHealth() : Health + healAmount);
            SetAnimatorTrigger("Heal");
        }

        public EffectAnimation CreateActivateMeterAnimation(EffectAnimationFactory factory, int chargeAmount)
        {
            var animation = factory.CreateEffectAnimation<ActivateBlockMeterAnimation>();
            animation.BlockMeter = BlockMeter;
            animation.AnimProperties = AnimProperties;
            return animation;
        }

        public EffectAnimation CreateChargeMeterAnimation(EffectAnimationFactory factory, int meterValue, int chargeAmount)
        {
            var animation = factory.CreateEffectAnimation<ChargeBlockMeterAnimation>();
            animation.BlockMeter = BlockMeter;
            animation.AnimProperties = AnimProperties;
            animation.LifeCounterAnimator = LifeCounterAnimator;
            // Example: meterValue 3 with MeterMax 8 gives 0.375; 10 clamps to 1. A MeterMax of
            // zero or less gives 0, avoiding division by zero.
            animation.TargetPercentage = MeterMax > 0 ? Mathf.Clamp01((float) meterValue / MeterMax) : 0f;
            return animation;
        }

        public void DoIntro()
        {
            SetAnimatorTrigger("Intro");
        }

        public void DisableShield()
        {
            if (Shield != null)
            {
                Shield.SetActive(false);
            }
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        public bool Overlaps(Vector2 point)
        {
            // Always false, so a point test never lands on the life counter.
            return false;
        }

        private void SetAnimatorTrigger(string trigger)
        {
            // With no animator the trigger is skipped, but the health text has already been
            // updated.
            if (LifeCounterAnimator != null)
            {
                LifeCounterAnimator.SetTrigger(trigger);
            }
        }
    }
}
