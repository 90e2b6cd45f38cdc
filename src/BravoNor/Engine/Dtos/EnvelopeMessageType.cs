/*
 * Names three envelope kinds as strings: command, success response and failure response.
 */
namespace BravoNor.Engine.Dtos
{
    public class EnvelopeMessageType
    {
	    public const string COMMAND = "Command";
        public const string SUCCESS_RESPONSE = "SuccessResponse";
        public const string FAILURE_RESPONSE = "FailureResponse";
    }
}
