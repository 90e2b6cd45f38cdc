using BravoNor.Core.Utilities;
using BravoNor.Engine.Dtos;

namespace BravoNor.Core.AI
{
	/// <summary>
	/// Keeps the drawn superblock card in the hand.
	/// </summary>
	public class KeepCardAiSuperblockPhasePhaseStrategy : AiSuperblockPhaseStrategy
	{
		public Play ChoosePlay(int playerId, GameFacade facade)
		{
			return new Play { Type = PlayType.KeepSuperBlock, PlayerId = playerId };
		}
	}
}
