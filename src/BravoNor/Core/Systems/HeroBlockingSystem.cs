/*
 * Decides whether each damage effect is cancelled by a superblock, for targets that pass
 * HeroBlockValidator.CanBlock. Each target's SuperBlockHistory keeps one stored roll per
 * EffectGroupId, and later damage in that group reuses it: a stored true cancels the damage, and a
 * stored false lets it through. Without a stored roll, a target still carrying Blocking has the
 * damage cancelled outright, and a Truestrike source tags the effect and skips the roll. Otherwise
 * the block meter charges, to its maximum when a forced superblock is pending. If the validator
 * agrees and the hand has room, a superpower is drawn, the damage is cancelled and superblock
 * phase effects are queued.
 */
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Systems
{
  public class HeroBlockingSystem : EffectSystem
  {
    [Inject]
    public EntityModel EntityModel { private get; set; }
    [Inject]
    public SuperBlockEffectCollection SuperBlockEffectCollection { private get; set; }
    [Inject]
    public InstanceManager InstanceManager { private get; set; }
    [Inject]
    public BlockRecorder BlockRecorder { private get; set; }
    [Inject]
    public HeroBlockValidator HeroBlockValidator { private get; set; }
    [Inject]
    public HeroBlockMeterModifier HeroBlockMeterModifier { private get; set; }
    [Inject]
    public DrawSuperpowerHelper DrawSuperpowerHelper { private get; set; }
    [Inject]
    public ForcedSuperblockFinder ForcedSuperblockFinder { private get; set; }

    public void RegisterEffectHandlers(EffectRouter router)
    {
      router.RegisterForEffect<DamageEffect>(ProcessEffect);
    }

    public void ProcessEffect(DamageEffect effect)
    {
      var targetedEntity = EntityModel.GetEntityById(effect.TargetId);

      if (HeroBlockValidator.CanBlock(targetedEntity))
      {
        var superblockHistory = targetedEntity.GetComponent<SuperBlockHistory>();

        // A stored roll makes every later damage effect of the same group share the first outcome
        // instead of rolling again.
        if (superblockHistory.HasRolled(effect.EffectGroupId))
        {
          ProcessPreviouslyRolledDamage(effect, superblockHistory, targetedEntity);
        }
        else
        {
          ProcessDamageToSuperblocker(effect, targetedEntity);
        }
      }
    }

    private void ProcessPreviouslyRolledDamage(DamageEffect effect, SuperBlockHistory superblockHistory, Entity targetEntity)
    {
      if (superblockHistory.GetRoll(effect.EffectGroupId))
      {
        ProcessPreviouslyBlockedDamage(effect);
      }
      else
      {
        // A stored false roll leaves the damage untouched and only records that the meter did not
        // change.
        BlockRecorder.RecordNoMeterChange(targetEntity);
      }
    }

    private void ProcessPreviouslyBlockedDamage(DamageEffect effect)
    {
      effect.Cancel();
      RecordNullDamage(effect);
    }

    private void RecordNullDamage(DamageEffect effect)
    {
      BlockRecorder.RecordNullDamage(effect);
    }

    private void ProcessDamageToSuperblocker(DamageEffect effect, Entity targetEntity)
    {
      // Blocking is added by TryToBlockDamage on a successful block. While it is present, further
      // damage is cancelled with no meter charge and no stored roll.
      if (HasResolvedLastBlock(targetEntity))
      {
        ProcessDamage(effect, targetEntity);
      }
      else
      {
        ProcessDamageTakenWhileBlocking(effect);
      }
    }

    private bool HasResolvedLastBlock(Entity player)
    {
      return !player.HasComponent<Blocking>();
    }

    private void ProcessDamage(DamageEffect effect, Entity targetEntity)
    {
      // Truestrike is read from the source entity. The damage stays uncancelled and no roll is
      // stored, so another effect of the same group goes through this check again.
      if (EntityUtils.HasGrantableAbility<Truestrike>(EntityModel.GetEntityById(effect.SourceId)))
      {
          RecordTruestrike(effect, targetEntity);
      }
      else
      {
        ProcessBlockableDamage(effect, targetEntity);
      }
    }

    private void ProcessDamageTakenWhileBlocking(DamageEffect effect)
    {
      effect.Cancel();
      RecordNullDamage(effect);
    }

    private void RecordTruestrike(DamageEffect effect, Entity targetEntity)
    {
      effect.Tags.Add(EffectTagType.Truestrike);
      BlockRecorder.RecordNoMeterChange(targetEntity);
    }


    private void ProcessBlockableDamage(DamageEffect effect, Entity targetEntity)
    {
      var superpowerPoolEntity = targetEntity.GetSuperpowerPoolEntityFromPlayer(EntityModel);
      var superblocker = targetEntity.GetComponent<SuperBlocker>();
      var forcedSuperblockEntity = ForcedSuperblockFinder.FindForcedBlockEntity(targetEntity);

      // The forced path charges the meter to its maximum and records MeterMax + 1 as the charge,
      // so MeterMax 3 records 4. It removes ForcedSuperblock so that component is consumed by this
      // hit. It moves the chosen card to the top of the pool's ordered cards before
      // TryToBlockDamage draws.
      if (forcedSuperblockEntity != null)
      {
        var newMeterValue = HeroBlockMeterModifier.ChargeMeterToMax(superblocker);
        var totalCharge = superblocker.MeterMax + 1;
        RecordChargeBlockMeter(newMeterValue, targetEntity.Id, totalCharge);
        var drawnCardId = ForcedSuperblock.FindForcedSuperpowerToDraw(forcedSuperblockEntity);
        forcedSuperblockEntity.RemoveComponent<ForcedSuperblock>();
        var orderedCardPool = superpowerPoolEntity.GetComponent<OrderedCardPool>();
        OrderedCardPoolSorter.MoveToTop(drawnCardId, orderedCardPool);
        TryToBlockDamage(effect, targetEntity, superpowerPoolEntity, superblocker);
      }
      else if (DrawSuperpowerHelper.CanDrawFromPool(superpowerPoolEntity))
      {
        // The normal path charges by whatever GetChargeAmount gives for this blocker, records it,
        // and then attempts the block.
        var chargeAmount = HeroBlockMeterModifier.GetChargeAmount(superblocker);
        var newMeterValue = HeroBlockMeterModifier.ChargeMeter(superblocker, chargeAmount);
        RecordChargeBlockMeter(newMeterValue, targetEntity.Id, chargeAmount);
        TryToBlockDamage(effect, targetEntity, superpowerPoolEntity, superblocker);
      }
      else
      {
        // When nothing can be drawn from the pool, a false roll is stored, so the rest of this
        // group's damage goes through ProcessPreviouslyRolledDamage untouched.
        StoreBlockInHistory(targetEntity, effect, false);
      }
    }

    private void RecordChargeBlockMeter(int meterValue, int playerId, int chargeAmount)
    {
      BlockRecorder.RecordChargeBlockMeter(meterValue, playerId, chargeAmount);
    }

    /// <summary>
    /// A block needs both ShouldBlockDamage on the charged meter and room in the hand. The outcome
    /// is stored in history either way.
    /// </summary>
    private void TryToBlockDamage(DamageEffect effect, Entity targetEntity, Entity superpowerPoolEntity, SuperBlocker superblocker)
    {
      var shouldBlockDamage = HeroBlockValidator.ShouldBlockDamage(superblocker);
      var handEntity = targetEntity.GetHandEntityFromPlayer(EntityModel);
      var wasDamageBlocked = false;

      if (shouldBlockDamage && DrawSuperpowerHelper.CanAcceptCardInHand(handEntity))
      {
        // The pool size is taken before drawing, so minus one is the count left after this draw; 5
        // in the pool reports 4 blocks remaining.
        var drawCount = DrawSuperpowerHelper.GetNumCardsInPool(superpowerPoolEntity) - 1;
        CancelDamage(effect, drawCount);
        var drawnSuperpowerEntity = DrawSuperpowerHelper.DrawSuperpower(superpowerPoolEntity, handEntity, true);
        BlockForInput(targetEntity, drawnSuperpowerEntity);
        // Blocking makes ProcessDamageToSuperblocker cancel further damage, and the meter restarts
        // from 0 for the next charge.
        targetEntity.AddComponent<Blocking>();
        superblocker.MeterValue = 0;
        wasDamageBlocked = true;
      }

      StoreBlockInHistory(targetEntity, effect, wasDamageBlocked);
    }

    private void CancelDamage(DamageEffect effect, int blocksRemaining)
    {
      effect.Cancel();
      BlockRecorder.RecordDamageWasBlocked(effect, blocksRemaining);
    }

    /// <summary>
    /// FreeSunCost and SuperBlockCard mark the drawn card. KeepSuperblockCardSystem removes both,
    /// and PlaySuperblockCardSystem removes SuperBlockCard.
    /// </summary>
    private void BlockForInput(Entity playerEntity, Entity drawnCardEntity)
    {
      AddPlaySuperpowerBlockingEffect(playerEntity, drawnCardEntity);
      drawnCardEntity.AddComponent<FreeSunCost>();
      drawnCardEntity.AddComponent<SuperBlockCard>();
    }

    /// <summary>
    /// The start effect is added before the blocking effect. Both carry the player and drawn card
    /// ids, and only the start effect carries the hand id.
    /// </summary>
    private void AddPlaySuperpowerBlockingEffect(Entity playerEntity, Entity drawnCardEntity)
    {
      var handEntity = playerEntity.GetHandEntityFromPlayer(EntityModel);
      var startDrawCardEffect = InstanceManager.Acquire<SuperblockPhaseStartEffect>();
      startDrawCardEffect.PlayerId = playerEntity.Id;
      startDrawCardEffect.DrawnCardId = drawnCardEntity.Id;
      startDrawCardEffect.HandId = handEntity.Id;
      var blockingEffect = InstanceManager.Acquire<SuperblockPhaseBlockingEffect>();
      blockingEffect.PlayerId = playerEntity.Id;
      blockingEffect.DrawnCardId = drawnCardEntity.Id;
      SuperBlockEffectCollection.Add(startDrawCardEffect);
      SuperBlockEffectCollection.Add(blockingEffect);
    }

    private void StoreBlockInHistory(Entity targetEntity, DamageEffect effect, bool isBlocked)
    {
      targetEntity.GetComponent<SuperBlockHistory>().RecordRoll(effect.EffectGroupId, isBlocked);
    }
  }
}
