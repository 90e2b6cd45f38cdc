/*
 * Record tagged HealthBuffExpiration that stores a target entity id and a health delta; it derives
 * from Record, so it declares TargetId itself.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class HealthBuffExpirationRecord : Record
	{
		public HealthBuffExpirationRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.HealthBuffExpiration;
		}

		public int TargetId
		{
			get { return GetEntityId(RecordKey.TargetId); }
			set { this.SetValue(RecordKey.TargetId, value); }
		}

		public int HealthDelta
		{
			get { return GetInt(RecordKey.HealthDelta); }
			set { this.SetValue(RecordKey.HealthDelta, value); }
		}
	}
}
