/*
 * Holds the hero selection panel and the faction for the new-deck hero picker. Dismiss taps are
 * re-raised through OnDismissTapped for the mediator. A separate serializable class pairs a hero
 * id with a faction and an icon sprite.
 */
using System;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.DeckEditor;
using BravoNor.HeroSelect;

namespace BravoNor.UI
{
    public class SelectHeroForNewDeckScreenView : View
    {
        public DeckHeaderHeroSelectionPanelView DeckHeaderHeroSelectionPanelView;
        public FactionType Faction;

        /// <summary>
        /// Kept out of Unity serialization and the inspector, so every instance keeps the Signal
        /// created by the field initializer.
        /// </summary>
        [NonSerialized]
        [HideInInspector]
        public Signal OnDismissTapped = new Signal();

        public void HandleDismissTap()
        {
            OnDismissTapped.Dispatch();
        }
    }

    [Serializable]
    public class SelectHeroForNewDeckScreenHeroConfig
    {
        public string HeroId;
        public FactionType FactionType;
        public Sprite HeroSelectionHeroIcon;
    }
}
