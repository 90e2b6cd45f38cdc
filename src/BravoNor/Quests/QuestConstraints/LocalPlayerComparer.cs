/*
 * Effect comparer that passes when the local-player check on the effect's PlayerId equals
 * IsLocalPlayer. With false, it passes for effects of any other player id.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;
namespace BravoNor.Quests.QuestConstraints
{
	public class LocalPlayerComparer : EffectComparer
	{
		private readonly GameModel GameModel;
		
		private readonly bool IsLocalPlayer;
		
		public LocalPlayerComparer(bool isLocalPlayer, GameModel gameModel)
		{
			IsLocalPlayer = isLocalPlayer;
			GameModel = gameModel;
		}
		
		public bool Matches(Effect effect)
		{
			return IsLocalPlayer == GameModel.IsLocalPlayer(effect.PlayerId);
		}
	}
}
