/*
 * Writes block-related records into the History passed to the constructor. Damage-based records
 * copy their ids, group, lane and flags from a DamageEffect. Meter records take plain values from
 * the caller. Each call adds exactly one record.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Records;

namespace BravoNor.Core.Systems.Utilities
{
	public class BlockRecorder
	{
		private readonly History History;

		public BlockRecorder (History history)
		{
			History = history;
		}

		public void RecordDamageWasBlocked (DamageEffect effect, int blocksRemaining)
		{
			BlockRecord record = History.AddRecord<BlockRecord>();
			record.SourceId = effect.SourceId;
			record.TargetId = effect.TargetId;
			record.EffectEntityId = effect.EffectEntityId;
			record.DamageAmount = effect.DamageAmount;
			// The caller supplies the remaining block count, because the effect does not carry it.
			record.BlocksRemaining = blocksRemaining;
			record.EffectGroupId = effect.EffectGroupId;
			record.LaneId = effect.LaneId;
			record.WillKillHero = effect.WillKillHero;
		}

		public void RecordChargeBlockMeter (int meterValue, int playerId, int chargeAmount)
		{
			ChargeBlockMeterRecord meterRecord = History.AddRecord<ChargeBlockMeterRecord>();
			meterRecord.PlayerId = playerId;
			meterRecord.BlockMeterValue = meterValue;
			meterRecord.ChargeAmount = chargeAmount;
		}

		/// <summary>
		/// Logs the target's current SuperBlocker meter with a charge of 0, using the target's
		/// entity id as the player id. The target is expected to carry a SuperBlocker component.
		/// </summary>
		public void RecordNoMeterChange (Entity targetEntity)
		{
			SuperBlocker superBlock = targetEntity.GetComponent<SuperBlocker>();
			RecordChargeBlockMeter(superBlock.MeterValue, targetEntity.Id, 0);
		}

		public void RecordNullDamage (DamageEffect effect)
		{
			// Unlike a block record, this one holds no damage amount, block count or WillKillHero
			// flag.
			NullDamageRecord record = History.AddRecord<NullDamageRecord>();
			record.SourceId = effect.SourceId;
			record.TargetId = effect.TargetId;
			record.EffectEntityId = effect.EffectEntityId;
			record.EffectGroupId = effect.EffectGroupId;
			record.LaneId = effect.LaneId;
		}
	}
}
