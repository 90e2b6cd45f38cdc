/*
 * Declares the fixed reason strings for command failures. Each value spells its constant's own
 * name, so a serialized reason reads like the constant.
 */
using System.Diagnostics.CodeAnalysis;

namespace BravoNor.Engine.Dtos
{
    [ExcludeFromCodeCoverage]
    public class CommandFailureResponseReason
    {
	    public const string Indeterminate = "Indeterminate";
	    public const string GameNotFound = "GameNotFound";
	    public const string ServiceFailure = "ServiceFailure";
	    public const string Cheater = "Cheater";
    }
}
