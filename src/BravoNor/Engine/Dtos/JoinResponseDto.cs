/*
 * Answers a join request with a ticket, two wait estimates in whole seconds, and the opponent's
 * selection data.
 */
using System.Diagnostics.CodeAnalysis;

namespace BravoNor.Engine.Dtos
{
    [ExcludeFromCodeCoverage]
    public class JoinResponseDto
    {
        public string Ticket { get; set; }
        public long EstimatedWaitTimeInSeconds { get; set; }
        public long OtherEstimatedWaitTimeInSeconds { get; set; }
		public PlayerSelectionData OpponentSelectionData { get; set; }
    }
}
