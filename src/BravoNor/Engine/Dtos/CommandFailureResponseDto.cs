/*
 * Pairs a command type string with a reason string, both as public fields.
 */
using System.Diagnostics.CodeAnalysis;

namespace BravoNor.Engine.Dtos
{
    [ExcludeFromCodeCoverage]
    public class CommandFailureResponseDto
    {
        public string CommandType;
        public string Reason;
    }
}
