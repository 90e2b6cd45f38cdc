/*
 * Contract for adding an asset to a given card shell view.
 */
namespace BravoNor.Game
{
	public interface CardShellPieceProvider
	{
		void AddAssetToCardShell(CardView cardShell);
	}
}
