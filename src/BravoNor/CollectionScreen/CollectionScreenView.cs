/*
 * Collection screen view that turns button taps into signals and shows or hides the new-card badge
 * on each faction button. Both faction tap handlers share one signal and pass the tapped faction,
 * so one listener serves both buttons. Badge updates pick the plant or zombie badge from the
 * faction argument.
 */
using BravoNor.Engine;
using BravoNor.DeckEditor;
using BravoNor.Engine.Components;
using BravoNor.UI;

using UnityEngine;
using System.Collections.Generic;
using strange.extensions.signal.impl;

namespace BravoNor.CollectionScreen
{

    public class CollectionScreenView : CardScreenView
    {
        public RarityValue MinimumRarityToShowButtonBadge;
        public NewBadgeView PlantFactionNewBadge;
        public NewBadgeView ZombieFactionNewBadge;

        /// <summary>
        /// NonSerialized keeps Unity's serializer away from the signal, so each instance keeps the
        /// one made by its field initializer.
        /// </summary>
        [System.NonSerialized]
        public Signal<FactionType> OnFactionSelectButtonTapped = new Signal<FactionType>();
        [System.NonSerialized]
        public Signal OnDecksButtonTapped = new Signal();

        public List<DeckHeaderHeroConfig> HeroConfigs = new List<DeckHeaderHeroConfig>();

        public List<DeckEditorCardSorter.SortInstruction> NewGroupSortOrder = new List<DeckEditorCardSorter.SortInstruction>();

        public void HandlePlantFactionTapped()
        {
            OnFactionSelectButtonTapped.Dispatch(FactionType.Plants);
        }

        public void HandleZombieFactionTapped()
        {
            OnFactionSelectButtonTapped.Dispatch(FactionType.Zombies);
        }

        public void HandleDecksButtonTapped()
        {
            OnDecksButtonTapped.Dispatch();
        }

        public void SetFactionNewBadge(FactionType faction, int cardCount, RarityValue highestRarity, bool isVisible)
        {
            // Any faction other than Plants, not only Zombies, selects the zombie badge.
            NewBadgeView view = faction == FactionType.Plants ? PlantFactionNewBadge : ZombieFactionNewBadge;

            // When hidden, cardCount and highestRarity are ignored.
            if (!isVisible)
            {
                view.Hide();
                return;
            }

            view.Show(cardCount, highestRarity);
        }

        public void DisableSearchInput()
        {
            SetCardFilterInputVisible(false);
            FocusOffInputField();
        }
    }
}
