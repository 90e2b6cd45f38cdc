/*
 * EffectRecord tagged DrawCard holding hand and deck ids plus a CardIdData; SetDataFromEffect
 * fills the ids from a DrawCardEffect.
 */
using BravoNor.Engine;
using BravoNor.Engine.Effects;

namespace BravoNor.Engine.Records
{
	public class DrawCardRecord : EffectRecord
	{
		public DrawCardRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.DrawCard;
		}

		public int HandId
		{
			get { return GetEntityId(RecordKey.HandId); }
			set { this.SetValue(RecordKey.HandId, value); }
		}

		public int DeckId
		{
			get { return GetEntityId(RecordKey.DeckId); }
			set { this.SetValue(RecordKey.DeckId, value); }
		}

		public CardIdData Card
		{
			get { return GetValue<CardIdData>(RecordKey.CardIdData); }
			set { this.SetValue(RecordKey.CardIdData, value); }
		}

		/// <summary>
		/// Copies hand and deck ids, then target, source and effect entity ids through
		/// SetDefaultIdsFromEffect; Card is not set here and must be assigned separately.
		/// </summary>
		public void SetDataFromEffect(DrawCardEffect effect)
		{
			HandId = effect.HandId;
			DeckId = effect.DeckId;
			SetDefaultIdsFromEffect(effect);
		}
	}
}
