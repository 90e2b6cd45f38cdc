/*
 * Wraps one player's selection data as a join request.
 */
using System.Diagnostics.CodeAnalysis;

namespace BravoNor.Engine.Dtos
{
    public class JoinRequestDto
    {
        public PlayerSelectionData SelectionData { get; set; }

        public override string ToString()
        {
            // A null SelectionData prints as an empty string after the prefix.
            return "JoinRequestDtos:" + SelectionData;
        }
    }
}
