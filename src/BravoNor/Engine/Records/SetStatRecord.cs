using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	/// <summary>
	/// Marks a stat being set directly rather than changed by a delta.
	/// </summary>
	public class SetStatRecord : EffectRecord
	{
		public SetStatRecord() : base()
		{
			RecordType = RecordType.SetStat;
		}
	}
}
