/*
 * Carries the sparks gained and spent for a craft, and ToString prints both in one braced line.
 */
using System.Diagnostics.CodeAnalysis;
using BravoNor.Core;

namespace BravoNor.Crafting
{
	[ExcludeFromCodeCoverage]
    public class CraftCardResponseDto
	{
		// This must match the contract exactly
		public int sparksGained;
		public int sparksSpent;

		public override string ToString()
		{
			return $"{{ sparksGained = {sparksGained}, sparksSpent = {sparksSpent} }}";
		}
	}
}
