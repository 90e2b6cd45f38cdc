/*
 * Fills the deck editor view with randomly generated cards, so the layout and card interactions
 * can be tried without real card data. Awake builds the card view pool, hands it to
 * DeckAndCollectionView.SetupView, subscribes to card taps and hides the empty-deck message and
 * the finish-for-me button. It then adds the configured number of cards to the deck, owned and
 * unowned locations, with each card's look coming from CreateRandomCardConfig. Tapping any card
 * toggles its button underlay.
 */
using BravoNor.DeckEditor;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using strange.extensions.signal.impl;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.UI
{
public class DeckEditorTestController : MonoBehaviour
{
	[SerializeField]
	public DeckAndCollectionView DeckAndCollectionView;

	[SerializeField]
	public CollectionCardButtonUnderlayView CardButtonUnderlayPrefab;

	[SerializeField]
	public CollectionCardFrameView CardPrefab;

	[SerializeField]
	public GameObject UnusedCardViewHolder;

	[SerializeField]
	public Canvas OverlayCanvas;

	[SerializeField]
	public List<Sprite> CardFaces;

	[SerializeField]
	public int CardsInDeck;

	[SerializeField]
	public int CardsInCollection;

	[SerializeField]
	public int CardsUnOwned;

	[SerializeField]
	public float IntroRolloutStaggerTime;

	[SerializeField]
	public float CardFlightTime;

	[SerializeField]
	public float CardFlightFadeTime;

	[SerializeField]
	public LeanTweenType CardFlightTweenType;


	// Object pool for card views
	CollectionCardFrameViewPool CardPool;
	/// <summary>
	/// One generator created without a seed, shared by every call, so each card differs and each
	/// run differs.
	/// </summary>
	readonly System.Random Rando = new System.Random();

	/// <summary>
	/// The pool has to exist before SetupView, which receives it and passes it to every card group
	/// it creates.
	/// </summary>
	public void Awake()
	{
		// Initialize the object card pool
		CardPool = new CollectionCardFrameViewPool(CardPrefab.gameObject, UnusedCardViewHolder);

		// Let the DeckView do any custom post-Awake stuff
		DeckAndCollectionView.SetupView(CardPool);

		// Various setup
		DeckAndCollectionView.OnCardTappedSignal.AddListener(HandleCardTapped);
		DeckAndCollectionView.SetEmptyDeckHeaderMessageVisible(false);
		DeckAndCollectionView.SetFinishForMeButtonVisible(false);

		// Add n cards to each side
		for (int i = 0; i < CardsInDeck; i++)
		{
			DeckAndCollectionView.AddCardToLocation(0, CreateRandomCardConfig(false), CardLocation.Deck, 0);
		}
		for (int i = 0; i < CardsInCollection; i++)
		{
			DeckAndCollectionView.AddCardToLocation(0, CreateRandomCardConfig(false), CardLocation.Owned, 0);
		}
		for (int i = 0; i < CardsUnOwned; i++)
		{
			// Only unowned cards pass true, which makes them disabled and hides their count; deck
			// and owned cards stay enabled and show a count.
			DeckAndCollectionView.AddCardToLocation(0, CreateRandomCardConfig(true), CardLocation.Unowned, 0);
		}
	}


	void AddNewCardToGroup(ICollection<FancyPanelItemHandle> cardHandleList, bool disabled)
	{
		var cardHandle = DeckAndCollectionView.AddCardToLocation(0, CreateRandomCardConfig(disabled), CardLocation.Deck, 0);
		cardHandleList.Add(cardHandle);
	}

	void HandleCardTapped(FancyPanelItemHandle cardHandle)
	{
		DeckAndCollectionView.ToggleButtonUnderlay(CardButtonUnderlayPrefab, cardHandle);
	}

	// Randomly generate a config
	CollectionCardFrameViewConfiguration CreateRandomCardConfig(bool isUnOwned)
	{
		// Next(min, max) excludes max, so attack and cost fall in 0–9, health in 1–9 and count in
		// 1–3. Non-fighters still get attack and health values but hide them. CardFaces needs at
		// least one sprite, because Next(0) returns 0 and indexing an empty list throws.
		var isFighter = Rando.NextDouble() < 0.5;
		var faction = Rando.NextDouble() < 0.5 ? FactionType.Plants : FactionType.Zombies;
		// The color is picked uniformly from every value declared in CardColor.
		var colorValues = Enum.GetValues(typeof(CardColor));
		return new CollectionCardFrameViewConfiguration
		{
			IsFighter = isFighter,
			AttackAmount = Rando.Next(0,10),
			HealthAmount = Rando.Next(1,10),
			Color = (CardColor)colorValues.GetValue(Rando.Next(colorValues.Length)),
			CostAmount = Rando.Next(0,10),
			Faction = faction,
			ShowAttack = isFighter,
			ShowHealth = isFighter,
			ShowCost = true,
			CardFace = CardFaces[Rando.Next(CardFaces.Count)],
			Disabled = isUnOwned,
			ShowCount = !isUnOwned,
			CountAmount = Rando.Next(1,4),
			ButtonTypes = new[] {CollectionCardButtonUnderlayView.ButtonStyleType.Add}
		};
	}
}
}
