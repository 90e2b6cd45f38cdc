/*
 * Names each reason a game action or service call can fail, from rule failures such as LaneIsFull
 * or InsufficientSun to transport and parsing errors such as SocketError and ResponseParsingError,
 * so one value can report the outcome of a call.
 */
namespace BravoNor.Engine
{
    /// <summary>
    /// DidNotFail is the first value, so a default-initialised failure means success.
    /// </summary>
    public enum ServiceFailure
    {
        /// <summary>
        /// No entry has an explicit number, so each takes the next integer in declaration order:
        /// DidNotFail is 0, InvalidTarget 1 and InsufficientSun 2. Inserting or moving an entry
        /// renumbers every entry after it.
        /// </summary>
        DidNotFail
        , InvalidTarget
        , InsufficientSun
        , IsNotFighter
        , HasNoTarget
        , IsNotALane
        , LaneIsFull
        , MustHaveTeamup
        , MustOnlyMulliganInitialCards
        , NullFailure
        , WrongPlayer
        , ServerOutOfSync
        , SocketError
        , GameAlreadyOver
        , CantEndTurn
        , NotMulliganPhase
        , NoBlockingEffect
        , IsNotAquatic
        , MissingSunCost
        , MissingPvpMessages
        , NotSuperblockPhase
        , NotPlayCardPhase
        , NotASuperblockCard
        , BurstHasNoEffects
        , CardNotInHand
        , UnplayableCard
        , CardNotPlayableDuringPhase
        , ResponseParsingError
        , WrongBlockingEffect
        , InvalidPlayType
        , DuplicatePlay
        , InvalidPlay
        , GenericServerError
        , GenerationServiceFailure
        , BrokenCoreInvariant
        , MissingPlays
        , InvalidDependencies
        , InvalidLane
        , CANT_CONCEDE
        , InvalidTargetType
        , NoTargetsValid
        , NoValidEntitiesForTargeting
        , INVALID_CARD_ID
    }
}
