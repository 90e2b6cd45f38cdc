/*
 * Plain request fields for committing a gems purchase, with no logic.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace BravoNor.Engine.Dtos
{
    [ExcludeFromCodeCoverage]
    public class CommitGemsPurchaseRequestDto
    {
		public string Sku;
		public string EventId;
    	public Dictionary<string, int> Cards;
    	/// <summary>
    	/// Nullable, so an absent expected cost stays distinct from a cost of zero.
    	/// </summary>
    	public int? ExpectedCost;
		public string KeyName;
    }
}
