/*
 * Carries one server error as a code, a numeric status, detail and debug text and the requested
 * URL, and renders all five as labelled text lines.
 */
using System.Diagnostics.CodeAnalysis;

namespace BravoNor.Engine.Dtos
{
	/// <summary>
	/// Error codes are read by position, so new members go at the end.
	/// </summary>
	public class ServerErrorResponseDto
	{
		public enum ErrorCodes
		{
			/// <summary>
			/// Unknown is position zero, so a new instance's ErrorCode defaults to it.
			/// </summary>
			Unknown,
			ErrorVerifyingPurchase,
			ErrorInsufficientFunds,
			ErrorFullEntitlementsExist,
			CompletelyBogusForTestingPurposesOnlyServerMightNotEverSendThis,
			INVALID_PARAMETER,
			InitGameFailed,
			ForcedFailure,
			InvalidPlay,
			CouldNotConnectToServer,
		}

		public ErrorCodes ErrorCode { get; set; }
		public string ErrorDetail { get; set; }
		public string ErrorDebug { get; set; }
		public int StatusCode { get; set; }
		public string RequestedUrl { get; set; }

		public override string ToString()
		{
			// Null strings format as empty text here.
			return string.Format("ServerErrorResponseDto:\n ErrorCode: {0}\n StatusCode:{1}\n ErrorDetail: {2}\n ErrorDebug: {3}\n RequestedUrl: {4}", ErrorCode, StatusCode, ErrorDetail, ErrorDebug, RequestedUrl);
		}
	}
}
