/*
 * Keeps the boost multiplier view in step with the selected hero. A deck or hero selection sets
 * the current hero id, and each selection or boost-update signal rebuilds the multiplier data and
 * passes it through the adapter. The data comes from the event active at the current UTC time,
 * that event's bonus colours matching the hero, and boost availability.
 */
using System;
using System.Collections.Generic;
using strange.extensions.signal.impl;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using BravoNor.UI;
using BravoNor.Engine.Components;
using BravoNor.Engine.Utilities;
using BravoNor.DeckRecipes;

namespace BravoNor.ScheduledEvents
{
    public class ScheduledEventsBoostMultiplierViewMediator : Mediator
    {
        //Inputs into the view
        [Inject] public ScheduledEventsBoostMultiplierView View { private get; set; }

        //Services
        [Inject] public ScheduledEventsUtility ScheduledEventsUtility { private get; set; }
        [Inject] public ScheduledEventBoostProvider ScheduledEventBoostProvider { private get; set; }
        [Inject] public DeckHeroLookupUtility DeckHeroLookupUtility { private get; set; }
        [Inject] public ScheduledEventBoostsUpdatedSignal ScheduledEventBoostsUpdatedSignal { private get; set; }

        private string CurrentHeroId;

        private readonly ScheduledEventsBoostMultiplierAdapter Adapter = new ScheduledEventsBoostMultiplierAdapter();

        public override void OnRegister()
        {
            base.OnRegister();

            View.OnDeckSelected.AddListener(HandleDeckSelected);
            View.OnHeroSelected.AddListener(HandleHeroSelected);
            ScheduledEventBoostsUpdatedSignal.AddListener(UpdateView);
        }

        /// <summary>
        /// Removes exactly the listeners that OnRegister added, so a removed mediator no longer
        /// touches the view when boosts change.
        /// </summary>
        public override void OnRemove()
        {
            base.OnRemove();

            View.OnDeckSelected.RemoveListener(HandleDeckSelected);
            View.OnHeroSelected.RemoveListener(HandleHeroSelected);
            ScheduledEventBoostsUpdatedSignal.RemoveListener(UpdateView);
        }

        private void HandleDeckSelected(string deckId)
        {
            // A deck id is turned into a hero id first; if no hero is found, the null id makes
            // GetDataForHero return empty data.
            HandleHeroSelected(DeckHeroLookupUtility.HeroIdForDeckId(deckId));
        }

        private void HandleHeroSelected(string heroId)
        {
            CurrentHeroId = heroId;

            UpdateView();
        }

        /// <summary>
        /// Uses the stored hero id, so a boost update redraws for whatever was last selected.
        /// </summary>
        private void UpdateView()
        {
            ScheduledEventsBoostMultiplierData CurrentBoostData = GetDataForHero(CurrentHeroId);
            Adapter.Apply(View, ref CurrentBoostData);
        }

        private ScheduledEventsBoostMultiplierData GetDataForHero(string heroId)
        {
            ScheduledEventsBoostMultiplierData DataToReturn = new ScheduledEventsBoostMultiplierData();

            if (string.IsNullOrEmpty(heroId))
            {
                return DataToReturn; //returning empty data because the hero id is no good
            }

            EventConfiguration ActiveEvent = ScheduledEventsUtility.GetEventConfigurationForCurrentUtcTime();

            // With no active event, or once the user has completed it, the default data is
            // returned unchanged.
            if (ActiveEvent != null && !ScheduledEventsUtility.HasUserCompletedEvent(ActiveEvent.EventId))
            {
                List<CardColor> MatchingColors = ScheduledEventsUtility.GetMatchingBonusColorsForHeroInEvent(heroId, ActiveEvent);
                // The match count both picks the badge in the view and selects the multiplier. For
                // example, two matching colours give NumEventMatches 2 and
                // GetEventPointMultiplier(2).
                DataToReturn.NumEventMatches = MatchingColors.Count;
                DataToReturn.MultiplierIsAvailable = ScheduledEventBoostProvider.HasBoostAvailable();
                DataToReturn.EventMultiplier = ScheduledEventsUtility.GetEventPointMultiplier(MatchingColors.Count);
            }

            return DataToReturn;
        }

    }
}
