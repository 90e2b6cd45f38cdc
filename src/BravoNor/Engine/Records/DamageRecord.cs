/*
 * EffectRecord tagged Damage that stores the damage dealt, the resulting absolute health, the
 * lane, a particle-effect flag and a hero-death flag, plus a tag collection kept outside the keyed
 * store. Because records return to a pool, the pool hook restores the particle default and empties
 * the tags, and the debug string appends the tags after the base output.
 */
using BravoNor.Engine;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Utilities;

namespace BravoNor.Engine.Records
{
	public class DamageRecord : EffectRecord
	{
		/// <summary>
		/// Lives in a field rather than under a RecordKey, so the pool hook and debug string handle
		/// it by hand.
		/// </summary>
		public readonly EffectTagCollection Tags = new EffectTagCollection();

		public DamageRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.Damage;
			ShowParticleEffect = true;	//Default to true for backward-compatibility
		}

		public int DamageAmount
		{
			get { return GetInt(RecordKey.DamageAmount); }
			set { this.SetValue(RecordKey.DamageAmount, value); }
		}
		
		public int AbsoluteHealth
		{
			get { return GetInt(RecordKey.AbsoluteHealth); }
			set { this.SetValue(RecordKey.AbsoluteHealth, value); }
		}

		public int LaneId {
			get { return GetEntityId(RecordKey.LaneId); }
			set { this.SetValue(RecordKey.LaneId, value); }
		}
		
		public bool ShowParticleEffect
		{
			get { return GetBool(RecordKey.ShowParticleEffect); }
			set { this.SetValue(RecordKey.ShowParticleEffect, value); } 
		}

		public bool WillKillHero
		{
			get { return GetBool(RecordKey.WillKillHero); }
			set { this.SetValue(RecordKey.WillKillHero, value); }
		}

		/// <summary>
		/// After the base reset, ShowParticleEffect is set back to true so a reused record matches
		/// a new one, and Tags is emptied so tags do not carry over to the next use.
		/// </summary>
		public override void HandleReturnToPool(InstanceManager instanceManager)
		{
			base.HandleReturnToPool(instanceManager);
			ShowParticleEffect = true;
			Tags.Clear();
		}

		/// <summary>
		/// Appends the tag list to the base text; with tags A and B the suffix is ", [Tags A,B,]".
		/// </summary>
		public override string ToDebugString(EntityStringFormatter entityFormatter)
		{
			return base.ToDebugString(entityFormatter) + CreateTagsString();
		}

		/// <summary>
		/// Each tag is followed by a comma, including the last; an empty collection gives ", [Tags
		/// ]".
		/// </summary>
		private string CreateTagsString()
		{
			string tagsString = ", [Tags ";
			foreach (EffectTag tag in Tags) {
				tagsString += tag + ",";
			}
			return tagsString + "]";
		}
	}
}
