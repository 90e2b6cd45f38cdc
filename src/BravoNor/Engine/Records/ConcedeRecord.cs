/*
 * Record tagged ConcedeRecord that holds a single player entity id, stored under the PlayerId key.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class ConcedeRecord : Record
	{
		public ConcedeRecord() : base()
		{
			RecordType = RecordType.ConcedeRecord;
		}

		public int PlayerId
		{
			get { return GetEntityId(RecordKey.PlayerId); }
			set { this.SetValue(RecordKey.PlayerId, value); }
		}
	}
}
