using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	/// <summary>
	/// Marks the end of the reveal phase.
	/// </summary>
	public class RevealPhaseEndRecord : EffectRecord
	{
		public RevealPhaseEndRecord() : base()
		{
			RecordType = RecordType.RevealPhaseEnd;
		}
	}
}
