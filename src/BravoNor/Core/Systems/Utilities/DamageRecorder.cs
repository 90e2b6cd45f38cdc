/*
 * Writes one DamageRecord to the given History, copying ids, group, lane, display flags and tags
 * from a DamageEffect. The amount and health come from parameters, so the caller decides which
 * values are logged.
 */
using BravoNor.Engine;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Records;

namespace BravoNor.Core.Systems.Utilities
{
	public class DamageRecorder
	{
		public static void RecordDamage (History history, DamageEffect effect, int damageAmount, int targetHealth)
		{
			DamageRecord damageRecord = history.AddRecord<DamageRecord>();
			damageRecord.TargetId = effect.TargetId;
			damageRecord.SourceId = effect.SourceId;
			damageRecord.EffectEntityId = effect.EffectEntityId;
			damageRecord.AbsoluteHealth = targetHealth;
			damageRecord.DamageAmount = damageAmount;
			damageRecord.EffectGroupId = effect.EffectGroupId;
			damageRecord.LaneId = effect.LaneId;
			damageRecord.ShowParticleEffect = effect.ShowParticleEffect;
			damageRecord.WillKillHero = effect.WillKillHero;
			damageRecord.Tags.AddRange(effect.Tags);
		}
	}
}
