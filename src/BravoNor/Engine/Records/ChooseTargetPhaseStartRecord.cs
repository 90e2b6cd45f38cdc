/*
 * Marker EffectRecord with no extra fields, tagged with ChooseTargetPhaseStart.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class ChooseTargetPhaseStartRecord : EffectRecord
	{
		public ChooseTargetPhaseStartRecord() : base()
		{
			RecordType = RecordType.ChooseTargetPhaseStart;
		}
	}
}
