/*
 * Scene harness that fills a CollectionScreenView with random placeholder cards, without data
 * services. Awake builds a card pool, sets up the panel, listens for faction taps and shows
 * Plants. Each faction selection clears the panel, sets the faction and adds random owned and
 * unowned cards whose color maps to that faction. CardFaces must hold at least one sprite, because
 * Rando.Next(CardFaces.Count) picks from it.
 */
using System;
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.DeckEditor;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.UI;
using UnityEngine;

namespace BravoNor.CollectionScreen
{
	public class CollectionScreenTestController : MonoBehaviour
	{
		public CollectionScreenView CollectionView;
		public GameObject CardPrefab;
		public GameObject UnusedCardViewHolder;
		public List<Sprite> CardFaces;
		CollectionCardFrameViewPool CardPool;
		readonly System.Random Rando = new System.Random();
		private CollectionScreenCollectionPanelView CollectionScreenCollectionPanelView;
		
		public void Awake()
		{
			CardPool = new CollectionCardFrameViewPool(CardPrefab.gameObject, UnusedCardViewHolder);
			CollectionScreenCollectionPanelView = (CollectionScreenCollectionPanelView)CollectionView.CardScreenPanelManager;
			CollectionScreenCollectionPanelView.SetupView(CardPool);
			CollectionView.OnFactionSelectButtonTapped.AddListener(HandleFactionSelected);
			// Shows Plants on start, as if that faction had been tapped.
			HandleFactionSelected(FactionType.Plants);
		}
		
		private void FillWithCards(FactionType faction)
		{
			// Each pass draws 50 random configs and keeps only those whose color maps to the
			// faction, so the number of cards shown varies.
			for (int i = 0; i < 50; i++)
			{
				CollectionCardFrameViewConfiguration randomNewCardConfig = CreateRandomCardConfig(false);
				if (randomNewCardConfig.Faction == faction)
				{
					// Owned cards with a new marker go to the new-cards group, and the rest go to
					// their color group.
					int groupIndex = randomNewCardConfig.ShowNewMarker
						? CollectionScreenCollectionPanelView.GetGroupIndexForNewCards()
						: CollectionScreenCollectionPanelView.GetGroupIndexForColor(randomNewCardConfig.Color, CardLocation.Owned);
					// Every test card uses card id 0.
					CollectionScreenCollectionPanelView.AddCardToLocation(0, randomNewCardConfig, CardLocation.Owned, groupIndex);
				}
			}

			for (int i = 0; i < 50; i++)
			{
				CollectionCardFrameViewConfiguration config = CreateRandomCardConfig(true);
				if (config.Faction == faction)
				{
					int groupIndex = CollectionScreenCollectionPanelView.GetGroupIndexForColor(config.Color, CardLocation.Unowned);
					CollectionScreenCollectionPanelView.AddCardToLocation(0, config, CardLocation.Unowned, groupIndex);
				}
			}
		}
		
		private void HandleFactionSelected(FactionType faction)
		{
			CollectionScreenCollectionPanelView.ClearAllCardViews();
			CollectionScreenCollectionPanelView.SetFaction(faction);
			FillWithCards(faction);
		}

		private void HandleCardTapped(int cardId)
		{
		}

		private CollectionCardFrameViewConfiguration CreateRandomCardConfig(bool isUnOwned)
		{
			// Fighter is a coin flip, and it decides whether attack and health are shown.
			bool isFighter = Rando.NextDouble() < 0.5f;
			Array possibleValues = Enum.GetValues(typeof(CardColor));
			// The color is drawn uniformly from all CardColor values, and the faction is derived
			// from it.
			CardColor randomColor = (CardColor)possibleValues.GetValue(Rando.Next(possibleValues.Length));
			FactionType faction = CardColorUtils.GetFactionForColor(randomColor);
			return new CollectionCardFrameViewConfiguration
			{
				IsFighter = isFighter,
				AttackAmount = Rando.Next(0, 10),
				HealthAmount = Rando.Next(1, 10),
				Color = randomColor,
				CostAmount = Rando.Next(0, 10),
				Faction = faction,
				ShowAttack = isFighter,
				ShowHealth = isFighter,
				ShowCost = true,
				CardFace = CardFaces[Rando.Next(CardFaces.Count)],
				Disabled = isUnOwned,
				ShowCount = !isUnOwned,
				CountAmount = Rando.Next(1,4),
				ButtonTypes = new[] { CollectionCardButtonUnderlayView.ButtonStyleType.Add },
				ShowNewMarker = !isUnOwned && Rando.Next(100) < 15
			};
		}
	}
}
