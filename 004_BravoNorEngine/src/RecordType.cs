namespace BravoNor.Engine
{
    /// <summary>
    /// Kinds of game records; values are implicit, so any stored or sent numeric form depends on
    /// this order, and new entries belong at the end.
    /// </summary>
    public enum RecordType
    {
        Default
      , TurnStartComplete
      , PlayOneTimeEffect
      , PlayCardToLanes
      , Damage
      , Block
      , Buff
      , ZombieMainPhaseStart
      , PlantMainPhaseStart
      , ZombieSurprisePhaseStart
      , PhaseResume
      , DrawHandPhaseStart
      , DrawHandPhaseEnd
      , MulliganPhaseStart
      , MulliganPhaseEnd
      , LaneCombatStart
      , TriggeredAbilityStart
      , PlaySuperblockPhaseStart
      , PlaySuperblock
      , KeepSuperblock
      , ChooseTargetPhaseStart
      , ChooseTargetPhaseEnd
      , CreateLane
      , CardMove
      , GainSun
      , Heal
      , Reveal
      , ReturnToHandFromPlay
      , CreateCard
      , TurnStart
      , MulliganCard
      , EndMulligan
      , DeadlyDamage
      , AbilityGranted
      , AbilityRemoved
      , DrawPlayerHand
      , SlowRecord
      , UnslowRecord
      , CombatStart
      , CombatEnd
      , LoseRecord
      , ChargeBlockMeterRecord
      , DrawCard
      , ModifySunCost
      , Destroy
      , DiscardFromPlay
      , NullDamage
      , TurnIntoGravestone
      , TransformIntoCard
      , ShuffleGravestone
      , MinHealthBlock
      , RedirectAbilityStart
      , CardReset
      , DrawCardFromSuperpowerPool
      , PlayerPhaseEnd
      , StartTurnTimer
      , EndTurnTimer
      , StartMulliganTimer
      , EndMulliganTimer
      , StartInterruptTimer
      , EndInterruptTimer
      , ConcedeRecord
      , RevealPhaseEnd
      , PlayEnvironment
      , DestroyEnvironment
      , ExtraAttack
      , FrenzyAttack
      , ExtraAttackCancelled
      , AttackBuffExpiration
      , HealthBuffExpiration
      , StartGame
      , SunCostDeducted
      , SunCountIncremented
      , LaneCombatEnd
      , CardReturnedToPlayersDeck
      , DiscardFromDeck
      , DiscardSuperpowerCard
      , SetStat
    }
}
