using System;

namespace BravoNor.Game
{
	/// <summary>
	/// Thrown when an editor asset needed to build game data is not assigned; the message names
	/// the missing asset.
	/// </summary>
	public class MissingAssetIdException : Exception
	{
		public MissingAssetIdException(string assetId) : base("Missing asset: " + assetId)
		{
		}
	}
}
