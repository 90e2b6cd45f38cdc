/*
 * Handles server error responses by forwarding each one to the injected PvP retry signal. Nothing
 * is written to a log here; each response is dispatched.
 */
using BravoNor;
using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Networking;
using BravoNor.PVP;

namespace Assets.Scripts.Common
{
	public class UnityServerRequestErrorLogger : ServerRequestErrorLogger
	{
		[Inject]
		public SendCopernicusPvpRetrySignal SendCopernicusPvpRetry { private get; set; }

		public void LogError(ServerErrorResponseDto serverErrorResponseDto)
		{
			SendCopernicusPvpRetry.Dispatch(serverErrorResponseDto);
		}
	}
}
