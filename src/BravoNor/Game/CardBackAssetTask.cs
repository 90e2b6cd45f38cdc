/*
 * Instantiates the card back prefab, with no backup path: the Zombies variant for Zombies-faction
 * cards and the standard back for all others. It then attaches the prefab to the card shell as its
 * back, and the cast expects the loaded asset to be a CardBackView.
 */
using BravoNor.Core.Utilities;

namespace BravoNor.Game
{
	public class CardBackAssetTask :
		InstantiateAndCacheAssetTask<CardBackViewComponent>,
		CardShellPieceProvider
	{

		public CardBackAssetTask(BravoNor.Core.Utilities.CardData cardData) : base(GetCardbackPath(cardData), null)
		{
		}

		private static string GetCardbackPath(BravoNor.Core.Utilities.CardData cardData)
		{
			return cardData.Faction == BravoNor.Engine.FactionType.Zombies ? "Prefabs/CardShell/CardBack_Zombies" : "Prefabs/CardShell/CardBack";
		}

		public void AddAssetToCardShell(CardView cardShell)
		{
			cardShell.SetCardBack((CardBackView) Asset);
		}
	}
}
