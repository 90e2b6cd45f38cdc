/*
 * Declares the PvP signal types as empty Strange Signal subclasses; the generic argument is the
 * payload that listeners receive, such as a GameError on init failure or a bool with a win-game
 * web response.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Game;
using BravoNor.Multiplayer.Networking;
using BravoNor.Engine.Dtos;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.CopernicusEvents;
using strange.extensions.signal.impl;

namespace BravoNor.PVP
{
	public class StartNewPvpGameSignal : Signal {}
	public class ShowPVPSignal : Signal {}
	public class ShowPVPValidatedSignal : Signal {}
	public class ShowMatchMakingSignal : Signal {}
	public class SendMatchmakingRequestSignal : Signal {}
	public class PvpGameInitSuccessSignal : Signal {}
	public class PvpGameInitFailureSignal : Signal <GameError> {}
	public class SendCopernicusPvpRetrySignal : Signal <ServerErrorResponseDto>{}
	public class MatchmakingViewDismissedAfterErrorSignal : Signal {}
	public class WinGameWebResponseReceivedSignal : Signal<bool>{}
	/// <summary>
	/// Dispatched by PvpDataService after new PvP data has been written.
	/// </summary>
	public class PvpDataChangedSignal: Signal {}
}
