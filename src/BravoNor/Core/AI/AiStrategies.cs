using BravoNor.Core.Utilities;
using BravoNor.Engine.Dtos;

namespace BravoNor.Core.AI
{
	/// <summary>
	/// Picks the computer player's play in a main phase, or in a surprise phase.
	/// </summary>
	public interface AiMainPhaseStrategy
	{
		Play ChoosePlay(int playerId, GameFacade facade);
	}

	/// <summary>
	/// Picks the target of a pending target choice.
	/// </summary>
	public interface AiSelectTargetStrategy
	{
		Play ChoosePlay(int playerId, GameFacade facade);
	}

	/// <summary>
	/// Picks what to do with a card drawn in the superblock phase.
	/// </summary>
	public interface AiSuperblockPhaseStrategy
	{
		Play ChoosePlay(int playerId, GameFacade facade);
	}
}
