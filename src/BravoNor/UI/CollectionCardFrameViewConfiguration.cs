/*
 * Holds everything needed to draw one collection card as a serializable value and pushes it onto a
 * CollectionCardFrameView in a fixed order. CreateFromCardData fills it from card data. It leaves
 * the count, new marker, disabled, hidden, button types and automation id at their defaults.
 */
using System;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Game;
using BravoNor.Core.Utilities;
using UnityEngine;

namespace BravoNor.UI
{
    [Serializable]
    public struct CollectionCardFrameViewConfiguration
    {
        public bool ShowHealth;
        public int HealthAmount;
        public bool ShowAttack;
        public int AttackAmount;
        public bool ShowCost;
        public int CostAmount;
        public bool ShowCount;
        public int CountAmount;
        public bool ShowNewMarker;
        public bool Hidden;
        public string NewMarkerTextOverride;

        public bool Disabled;
        public bool GameObjectDisabled;

        public FactionType Faction;
        public CardColor Color;
        public RarityValue Rarity;
        public string Set;
        public bool IsFighter;
        public bool IsPower;
        public Sprite CardFace;

        public CardFrameIconType AttackSpriteType;
        public CardFrameIconType HealthSpriteType;
        public CollectionCardButtonUnderlayView.ButtonStyleType[] ButtonTypes;
        public string AutomationFindableId;

        /// <summary>
        /// Order matters: SetSunCost runs before SetFrameType, so a FactionType.All card ends with
        /// its cost image off even when ShowCost is true. Every setter is called unconditionally,
        /// except the new-marker override, which is updated only while the marker is shown.
        /// </summary>
        public void Apply(CollectionCardFrameView card)
        {
            card.SetHealth(ShowHealth, HealthAmount);
            card.SetAttack(ShowAttack, AttackAmount);
            card.SetSunCost(ShowCost, CostAmount);
            card.SetCount(ShowCount, CountAmount);
            card.ShowNewMarker(ShowNewMarker);
            if(ShowNewMarker)
            {
                // A null or empty override sends the label back to its localized key.
                if(string.IsNullOrEmpty(NewMarkerTextOverride))
                {
                    card.ClearNewMarkerTextOverride();
                }
                else
                {
                    card.SetNewMarkerTextOverride(NewMarkerTextOverride);
                }
            }

            card.SetAttackSprite(AttackSpriteType);
            card.SetHealthSprite(HealthSpriteType);

            // Only the frame-related fields go into the sprite data; Color is applied separately
            // as a background tint.
            CardFrameSpriteData data = new CardFrameSpriteData()
            {
                Faction = Faction,
                Rarity = Rarity,
                Set = Set,
                IsFighter = IsFighter,
                IsPower = IsPower,
            };
            card.SetFrameType(data);
            card.SetColor(Color);
            card.SetCardFaceImage(CardFace);
            card.SetDisabledImmediately(Disabled);
            card.SetButtonTypes(ButtonTypes);

            if(Hidden)
            {
                card.AnimSnapHide();
            }
            else
            {
                card.AnimSnapShow();
            }
            
            card.SetAutomationFindableId(AutomationFindableId);

            //may be disabled after all configurations have been set
            card.gameObject.SetActive(!GameObjectDisabled);
        }

        /// <summary>
        /// Attack shows only for fighters with a nonzero display attack. For example, a fighter
        /// with 0 attack shows just health and cost. Health shows for every fighter, and cost
        /// always shows. Rarity is cast from the card data's value to RarityValue.
        /// </summary>
        public static CollectionCardFrameViewConfiguration CreateFromCardData(CardData cardData, Sprite cardFaceSprite)
        {
            return new CollectionCardFrameViewConfiguration()
            {
                AttackAmount = cardData.DisplayAttack,
                ShowAttack = cardData.IsFighter && cardData.DisplayAttack != 0,
                HealthAmount = cardData.DisplayHealth,
                ShowHealth = cardData.IsFighter,
                CostAmount = cardData.DisplaySunCost,
                ShowCost = true,
                Color = cardData.Color,
                Faction = cardData.Faction,
                Rarity = (RarityValue)cardData.Rarity,
                Set = cardData.Set,
                IsFighter = cardData.IsFighter,
                IsPower = cardData.IsPower,
                CardFace = cardFaceSprite,
                AttackSpriteType = AttackIconDecider.GetAttackSpriteType(cardData.SpecialAbilities),
                HealthSpriteType = HealthIconDecider.GetHealthSpriteType(cardData.SpecialAbilities)
            };
        }
    }
}
