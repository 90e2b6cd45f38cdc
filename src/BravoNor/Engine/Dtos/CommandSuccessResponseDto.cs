/*
 * Names the type of a command that succeeded, in one public string field.
 */
using System.Diagnostics.CodeAnalysis;

namespace BravoNor.Engine.Dtos
{
    [ExcludeFromCodeCoverage]
    public class CommandSuccessResponseDto
    {
        public string CommandType;
    }
}
