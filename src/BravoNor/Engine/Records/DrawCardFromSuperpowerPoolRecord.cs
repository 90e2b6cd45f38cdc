/*
 * Record tagged DrawCardFromSuperpowerPool that carries a CardIdData for the drawn card, the pool,
 * hand and player ids, and a block flag.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class DrawCardFromSuperpowerPoolRecord : Record
	{
		public DrawCardFromSuperpowerPoolRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.DrawCardFromSuperpowerPool;
		}

		public CardIdData Card
		{
			get { return GetValue<CardIdData>(RecordKey.CardIdData); }
			set { this.SetValue(RecordKey.CardIdData, value); }
		}
		
		/// <summary>
		/// Stored under the DeckId key, so the pool id occupies the slot other draw records use for
		/// a deck.
		/// </summary>
		public int PoolId
		{
			get { return GetEntityId(RecordKey.DeckId); }
			set { this.SetValue(RecordKey.DeckId, value); }
		}
		
		public int HandId
		{
			get { return GetEntityId(RecordKey.HandId); }
			set { this.SetValue(RecordKey.HandId, value); }
		}

		public int PlayerId
		{
			get { return GetEntityId(RecordKey.PlayerId); }
			set { this.SetValue(RecordKey.PlayerId, value); }
		}

		/// <summary>
		/// Read through GetBool.
		/// </summary>
		public bool IsBlock
		{
			get { return GetBool(RecordKey.IsBlock); }
			set { this.SetValue(RecordKey.IsBlock, value); }
		}
	}
}
