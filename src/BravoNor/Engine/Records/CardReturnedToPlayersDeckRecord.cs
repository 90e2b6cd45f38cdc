/*
 * Record tagged CardReturnedToPlayersDeck that holds two entity ids, the card and the deck, each
 * under its own RecordKey.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class CardReturnedToPlayersDeckRecord : Record
	{
		public CardReturnedToPlayersDeckRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.CardReturnedToPlayersDeck;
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
	}
}
