/*
 * Record tagged PlayEnvironment holding the card, hand and lane ids, the id of an environment it
 * replaced, and a cancelled-out flag; as a plain Record it carries no source or target ids.
 */
using System.Diagnostics.CodeAnalysis;
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	/// <summary>
	/// Only tells code coverage tools to skip this class; it has no effect when the game runs.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class PlayEnvironmentRecord : Record
	{
		public PlayEnvironmentRecord() : base() 
		{
			RecordType = RecordType.PlayEnvironment;
		}

		public int CardId
		{
			get { return GetEntityId(RecordKey.CardId); }
			set { this.SetValue(RecordKey.CardId, value); }
		}

		public int HandId
		{
			get { return GetEntityId(RecordKey.HandId); }
			set { this.SetValue(RecordKey.HandId, value); }
		}

		public int LaneId
		{
			get { return GetEntityId(RecordKey.LaneId); }
			set { this.SetValue(RecordKey.LaneId, value); }
		}

		public int OverwrittenEnvironmentId
		{
			get { return GetEntityId(RecordKey.OverwrittenEnvironmentId); }
			set { this.SetValue(RecordKey.OverwrittenEnvironmentId, value); }
		}

		public bool IsCancelledOut
		{
			get { return GetBool(RecordKey.IsCancelledOut); }
			set { this.SetValue(RecordKey.IsCancelledOut, value); }
		}
	}
}
