using System;
using BravoNor.Engine.Dtos;

namespace BravoNor.Core.Services
{
	/// <summary>
	/// Sets up a game for two players on a node; the answer comes through OnSuccess, with the
	/// entity id each player got, or OnFailure.
	/// </summary>
	public interface GameInitializerService
	{
		Action<GameInitializationData> OnSuccess { get; set; }
		Action OnFailure { get; set; }

		void InitializeGame(PlayerSelectionData playerSelection, PlayerSelectionData opponentSelection, string nodeId);
	}
}
