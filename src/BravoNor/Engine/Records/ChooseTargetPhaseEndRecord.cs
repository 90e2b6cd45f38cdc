/*
 * Marker EffectRecord with no extra fields, tagged ChooseTargetPhaseEnd.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class ChooseTargetPhaseEndRecord : EffectRecord
	{
		public ChooseTargetPhaseEndRecord() : base()
		{
			RecordType = RecordType.ChooseTargetPhaseEnd;
		}
	}
}
