/*
 * Declares the game's signal types as empty subclasses of the StrangeIoC Signal, whose generic
 * arguments fix the values a dispatch carries and each listener receives. Each one is a distinct
 * type, so the injector and command binder can tell them apart even when the payloads match.
 * GameWonSignal and GameLostSignal, for example, both carry a MatchResult.
 */
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Records;
using BravoNor.Core.Utilities;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Game
{
    public class StartGameSignal : Signal
    {
    }

    public class GameContextStartedSignal : Signal
    {
    }

    public class ShowGameSignal : Signal
    {
    }

    public class GameStateUpdatedSignal : Signal
    {
    }

    public class EndTurnSignal : Signal<PlayType>
    {
    }

    public class DismissCardInspectionSignal : Signal
    {
    }

    public class GameSetupCompleteSignal : Signal
    {
    }

    public class GameReadySignal : Signal { }

    /// <summary>
    /// GameOverEffectAnimation dispatches exactly one of these four result signals per game over.
    /// It passes Win for a win or an opponent concession, and Loss for a loss or a player
    /// concession.
    /// </summary>
    public class GameWonSignal : Signal<MatchResult> { }

    public class GameLostSignal : Signal<MatchResult> { }

    public class PlayerConceededSignal : Signal<MatchResult> { }

    public class OpponentConcededSignal : Signal<MatchResult> { }

    public class EndGameDueToInactivitySignal : Signal { }

    public class EndGameDueToErrorSignal : Signal { }

    public class GameFailedSignal : Signal<GameErrorCode> {}

    public class DiscardFromDeckSignal : Signal<DiscardFromDeckRecord>
    {
    }

    /// <summary>
    /// Listeners receive the int first and the Vector3 second, matching the order of the generic
    /// arguments.
    /// </summary>
    public class CardInHandPressedSignal : Signal<int, Vector3>
    {
    }

    public class StartCardDragSignal : Signal
    {
    }

    public class DiscardFromPlaySignal : Signal<int>
    {
    }

    public class CardDraggedSignal : Signal<Vector3>
    {
    }

    public class CardInHandReleasedSignal : Signal<Vector3> { }

    public class ReturnCardToCurrentLocationSignal : Signal<int> { }

    public class EntityBecameValidAllyTargetSignal : Signal<int> { }
}
