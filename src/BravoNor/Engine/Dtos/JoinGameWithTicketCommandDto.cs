/*
 * Carries the ticket string a client gives when joining a game.
 */
using System.Diagnostics.CodeAnalysis;

namespace BravoNor.Engine.Dtos
{
    [ExcludeFromCodeCoverage]
    public class JoinGameWithTicketCommandDto
    {
        public string Ticket { get; set; }
    }
}
