/*
 * Record tagged DiscardFromDeck holding the card, deck and discard pile entity ids, which
 * SetDataFromEffect fills from a DiscardFromDeckEffect.
 */
using BravoNor.Engine;
using BravoNor.Engine.Effects;

namespace BravoNor.Engine.Records
{
	public class DiscardFromDeckRecord : Record
	{
		public DiscardFromDeckRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.DiscardFromDeck;
		}

		public int CardId
		{
			get { return GetEntityId(RecordKey.CardId); }
			set { this.SetValue(RecordKey.CardId, value); }
		}
		
		public int DeckId
		{
			get { return GetEntityId(RecordKey.DeckId); }
			set { this.SetValue(RecordKey.DeckId, value); }
		}
		
		public int DiscardPileId
		{
			get { return GetEntityId(RecordKey.DiscardPileId); }
			set { this.SetValue(RecordKey.DiscardPileId, value); }
		}

		/// <summary>
		/// The effect's TargetId goes into CardId, because this class derives from Record and has
		/// no TargetId of its own.
		/// </summary>
		public void SetDataFromEffect(DiscardFromDeckEffect effect)
		{
			CardId = effect.TargetId;
			DeckId = effect.DeckId;
			DiscardPileId = effect.DiscardPileId;
		}
	}
}
