/*
 * Wraps a single Play as the payload of a game command.
 */
using System.Diagnostics.CodeAnalysis;

namespace BravoNor.Engine.Dtos
{
    [ExcludeFromCodeCoverage]
    public class GameCommandDto
    {
        public Play Play;
    }
}
