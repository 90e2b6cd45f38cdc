/*
 * Record tagged AttackBuffExpiration that stores a target entity id and an attack delta in the
 * base record's keyed store; it derives from Record, so it declares TargetId itself.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class AttackBuffExpirationRecord : Record
	{
		public AttackBuffExpirationRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.AttackBuffExpiration;
		}

		public int TargetId
		{
			get { return GetEntityId(RecordKey.TargetId); }
			set { this.SetValue(RecordKey.TargetId, value); }
		}

		public int AttackDelta
		{
			get { return GetInt(RecordKey.AttackDelta); }
			set { this.SetValue(RecordKey.AttackDelta, value); }
		}
	}
}
