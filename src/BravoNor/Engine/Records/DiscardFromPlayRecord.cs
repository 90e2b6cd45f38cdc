/*
 * EffectRecord tagged DiscardFromPlay; SetDataFromEffect copies only the effect's target id plus a
 * face-down flag, stored under the IsFaceDown key and read as false when unset.
 */
using BravoNor.Engine;
using BravoNor.Engine.Effects;

namespace BravoNor.Engine.Records
{
	public class DiscardFromPlayRecord : EffectRecord
	{
		public DiscardFromPlayRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.DiscardFromPlay;
		}

		public bool WasFaceDown
		{
			get { return GetValue(RecordKey.IsFaceDown, false);	}
			set { this.SetValue(RecordKey.IsFaceDown, value); }
		}

		public void SetDataFromEffect(DiscardFromPlayEffect effect, bool wasFaceDown)
		{
			TargetId = effect.TargetId;
			WasFaceDown = wasFaceDown;
		}
	}
}
