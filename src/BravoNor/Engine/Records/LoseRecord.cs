/*
 * Record tagged LoseRecord whose PlayerId is stored under the TargetId key, not under the PlayerId
 * key.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class LoseRecord : Record
	{
		public int PlayerId
		{
			get { return GetEntityId(RecordKey.TargetId); }
			set { this.SetValue(RecordKey.TargetId, value); }
		}

		public LoseRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.LoseRecord;
		}
	}
}
