/*
 * Base for records produced by effects: adds target, source, effect entity, effect group and
 * player ids on top of the Record keyed store, and sets no RecordType, leaving that to each
 * subclass's constructor.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class EffectRecord : Record
	{
		public int TargetId
		{
			get { return GetEntityId(RecordKey.TargetId); }
			set { this.SetValue(RecordKey.TargetId, value); }
		}

		public int SourceId
		{
			get { return GetEntityId(RecordKey.SourceId); }
			set { this.SetValue(RecordKey.SourceId, value); }
		}

		public int EffectEntityId
		{
			get { return GetEntityId(RecordKey.EffectEntityId); }
			set { this.SetValue(RecordKey.EffectEntityId, value); }
		}

		public int EffectGroupId
		{
			// Unlike the other ids here this is read with GetValue and a fallback, so an unset
			// group reads as -1.
			get { return GetValue(RecordKey.EffectGroupId, -1); }
			set { this.SetValue(RecordKey.EffectGroupId, value); }
		}

		public int PlayerId
		{
			get { return GetEntityId(RecordKey.PlayerId); }
			set { this.SetValue(RecordKey.PlayerId, value); }
		}

		/// <summary>
		/// Copies only target, source and effect entity ids; group and player ids keep whatever
		/// they held.
		/// </summary>
		public void SetDefaultIdsFromEffect(Effect effect)
		{
			TargetId = effect.TargetId;
			SourceId = effect.SourceId;
			EffectEntityId = effect.EffectEntityId;
		}
	}
}
