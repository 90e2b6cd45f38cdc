
namespace BravoNor.Engine.Records
{
	/// <summary>
	/// Record that tells an entity to reset to an / its initial state.
	/// 
	/// This can be chained to a reveal record, to take a card back to its
	/// original card state, in order to support cards which can change forms
	/// or cards that can transform into something else entirely.
	/// </summary>
	public class CardResetRecord : EffectRecord
	{
		/// <summary>
		/// Readonly so it is the same instance across pooling. It is cleared in place on return to
		/// the pool.
		/// </summary>
		public readonly EntityState CardState = new EntityState();

		public CardResetRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.CardReset;
		}

		public int CardId
		{
			// Unlike most card ids, this is read as a plain int rather than through GetEntityId.
			get { return GetInt(RecordKey.CardId); }
			set { this.SetValue(RecordKey.CardId, value); }
		}

		/// <summary>
		/// The base reset runs first, then the card state is cleared, so a reused record carries no
		/// earlier state.
		/// </summary>
		public override void HandleReturnToPool(InstanceManager instanceManager)
		{
			base.HandleReturnToPool(instanceManager);
			CardState.Reset();
		}
	}
}
