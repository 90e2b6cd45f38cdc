/*
 * Record tagged CreateLane that holds a lane entity id and an asset id string; AssetId reads as an
 * empty string when nothing was stored.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class CreateLaneRecord : Record
	{
		public CreateLaneRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.CreateLane;
		}

		public int LaneId
		{
			get { return GetEntityId(RecordKey.LaneId); }
			set { this.SetValue(RecordKey.LaneId, value); }
		}

		public string AssetId
		{
			get { return GetValue(RecordKey.AssetId, string.Empty); }
			set { this.SetValue(RecordKey.AssetId, value); }
		}
	}
}
