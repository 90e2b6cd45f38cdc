using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Records;

namespace BravoNor.Core.Systems
{
	/// <summary>
	/// Moves the top card of the deck into the hand. A card held in the pool only by its guid gets
	/// its entity when it is drawn; an empty deck draws nothing.
	/// </summary>
	public class DrawCardSystem : EffectSystem
	{
		[Inject]
		public EntityModel Entities { private get; set; }

		[Inject]
		public PooledCardRetriever CardRetriever { private get; set; }

		[Inject]
		public DeckModifier DeckModifier { private get; set; }

		[Inject]
		public HandModifier HandModifier { private get; set; }

		[Inject]
		public History History { private get; set; }

		public void RegisterEffectHandlers(EffectRouter router)
		{
			router.RegisterForEffect<DrawCardEffect>(ProcessEffect);
		}

		public void ProcessEffect(DrawCardEffect effect)
		{
			Entity deck = Entities.GetEntityById(effect.DeckId);
			OrderedCardPool pool = deck.GetComponent<OrderedCardPool>();
			CardPoolOverflow overflow = deck.GetComponent<CardPoolOverflow>();
			if (pool.Entries.Count == 0 && overflow == null)
			{
				return;
			}

			Entity card = CardRetriever.GetNextCard(deck);
			DeckModifier.RemoveCard(card.Id, deck.Id);
			HandModifier.AddCard(Entities.GetEntityById(effect.HandId), card);

			effect.DrawnCardId = card.Id;
			DrawCardRecord record = History.AddRecord<DrawCardRecord>();
			record.SetDataFromEffect(effect);
			record.Card = CardIdData.CreateFromEntity(card);
		}
	}
}
