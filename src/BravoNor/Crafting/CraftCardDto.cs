using System.Diagnostics.CodeAnalysis;

namespace BravoNor.Crafting
{
	/// <summary>
	/// Field names and types are serialized for the server, so they must not be renamed.
	/// </summary>
	[ExcludeFromCodeCoverage]
    public class CraftCardDto
	{
		//This must match the Contract exactly
		public int cardId;
		/// <summary>
		/// Defaults to one card.
		/// </summary>
		public int amount = 1; // This is the quantity of cards being changed
	}
}
