using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	/// <summary>
	/// Records a card being destroyed. Target and source ids come from EffectRecord.
	/// </summary>
	public class DestroyCardRecord : EffectRecord
	{
		public DestroyCardRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.Destroy;
		}
	}
}
