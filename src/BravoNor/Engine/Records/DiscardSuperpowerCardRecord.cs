/*
 * Record tagged DiscardSuperpowerCard holding three entity ids under separate keys: the card, the
 * superpower pool and the discard pile.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class DiscardSuperpowerCardRecord : Record
	{
		public DiscardSuperpowerCardRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.DiscardSuperpowerCard;
		}

		public int CardId
		{
			get { return GetEntityId(RecordKey.CardId); }
			set { this.SetValue(RecordKey.CardId, value); }
		}
		
		public int SuperpowerPoolId
		{
			get { return GetEntityId(RecordKey.SuperpowerPoolId); }
			set { this.SetValue(RecordKey.SuperpowerPoolId, value); }
		}
		
		public int DiscardPileId
		{
			get { return GetEntityId(RecordKey.DiscardPileId); }
			set { this.SetValue(RecordKey.DiscardPileId, value); }
		}
	}
}
