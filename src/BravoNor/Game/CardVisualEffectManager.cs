/*
 * Holds the visual effects attached to one card. An effect is stored once even if added twice.
 * Lookup by type returns only an effect that is currently active. DestroyAll destroys each effect
 * and then empties the list.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Game
{
    public class CardVisualEffectManager
    {
        /// <summary>
        /// Capacity 1, so the list starts sized for a single effect.
        /// </summary>
        private readonly List<CardVisualEffect> Effects = new List<CardVisualEffect>(1);

        public void AddVisualEffect(CardVisualEffect effect)
        {
            if (!Effects.Contains(effect))
            {
                Effects.Add(effect);
            }
        }

        public CardVisualEffect GetEffectOfType(CardVisualEffectType type)
        {
            // Returns the first active match in insertion order. An inactive effect of that type,
            // such as one that is still hiding, is skipped.
            foreach (CardVisualEffect effect in Effects)
            {
                CardVisualEffectType checkType = effect.GetVisualEffectType();
                bool isActive = effect.GetIsActive();
                if (isActive && type == checkType)
                {
                    return effect;
                }
            }
            return null;
        }

        public void DestroyAll()
        {
            foreach (CardVisualEffect effect in Effects)
            {
                // An effect's Destroy must not remove itself from this manager here, because
                // changing the list during foreach throws.
                effect.Destroy();
            }

            Effects.Clear();
        }

        public void RemoveVisualEffect(CardVisualEffect effect)
        {
            Effects.Remove(effect);
        }
    }
}
