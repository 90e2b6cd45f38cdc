/*
 * EffectRecord tagged CreateCard that carries a CardIdData identifying the new card, its position
 * in the lane, and whether it is face down, which reads false when never set.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class CreateCardInLaneRecord : EffectRecord
	{
		public CreateCardInLaneRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.CreateCard;
		}

		public CardIdData Card
		{
			get { return GetValue<CardIdData>(RecordKey.CardIdData); }
			set { this.SetValue(RecordKey.CardIdData, value); }
		}

		public int OrderInLane
		{
			get { return GetInt(RecordKey.OrderInLane); }
			set { this.SetValue(RecordKey.OrderInLane, value); }
		}

		public bool IsFaceDown
		{
			get { return GetValue(RecordKey.IsFaceDown, false); }
			set { this.SetValue(RecordKey.IsFaceDown, value); }
		}
	}
}
