/*
 * An asset that maps currencies to sprites. OnEnable copies the serialized list into a dictionary,
 * and GetSpriteForCurrency reads from that dictionary, throwing when a currency has no entry.
 */
using System;
using System.Collections.Generic;
using BravoNor.Inventory;
using UnityEngine;

namespace BravoNor.UI
{
    public class CurrencySprites : ScriptableObject
    {
        public List<CurrencySpriteMapping> SpriteMappings;
        private readonly Dictionary<Currency, Sprite> RealSpriteMap = new Dictionary<Currency, Sprite>();

        public void OnEnable()
        {
            foreach (CurrencySpriteMapping spriteMapping in SpriteMappings)
            {
                // Assigning through the indexer means a duplicate currency keeps the sprite from
                // its last list entry instead of throwing.
                RealSpriteMap[spriteMapping.Currency] = spriteMapping.MappedSprite;
            }
        }

        public Sprite GetSpriteForCurrency(Currency currency)
        {
            if (!RealSpriteMap.ContainsKey(currency))
            {
                throw new Exception("You forgot to map " + currency + " to a Sprite");
            }

            return RealSpriteMap[currency];
        }

        [Serializable]
        public class CurrencySpriteMapping
        {
            public Currency Currency;
            public Sprite MappedSprite;
        }
    }
}
