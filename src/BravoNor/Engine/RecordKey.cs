/*
 * Keys that name the fields of a record, such as source, target, amounts and ids. No value is set
 * explicitly, so each key's number is its position, starting with SourceId at 0; inserting or
 * reordering keys changes the number of every later key.
 */
namespace BravoNor.Engine
{
    public enum RecordKey
    {
        SourceId
    , TargetId
    , EffectEntityId
    , AbilityGroupId
    , TurnCount
    , ZoneIds
    , CardId
    , HandId
    , PlayerId
    , DamageAmount
    , HealthDelta
    , AbsoluteHealth
    , AttackDelta
    , BuffDuration
    , LaneId
    , AssetId
    , OrderInLane
    , OldLaneId
    , AmountIncremented
    , AvailableSun
    , IsFaceDown
    , BlocksRemaining
    , GrantableAbilityType
    , BlockMeterValue
    , DeckId
    , SunCostAmount
    , EffectGroupId
    , BlockerIds
    , ChargeAmount
    , TriggerType
    , ShowParticleEffect
    , WillKillHero
    , IsBlock
    , AttemptedAmountIncremented
    , OriginalSourceId
    , OverwrittenEnvironmentId
    , IsCancelledOut
    , CardIdData
    , TotalSun
    , DiscardPileId
    , SuperpowerPoolId
    , GrantableAbilityValue
    , NewBaseValue
    , NewBuffDelta
    , CardStatType
    }
}
