/*
 * Holds the turn phase and sub turn the display is currently showing; callers set and read them,
 * and the game model's own turn state is never read. The injected GameModel is used only to tell
 * which side the local player is on, so it must be set before IsLocalPlayerPhase is called.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;

namespace BravoNor.Game
{
	/**
	The VisualTurnPhaseModel keeps track of the currently shown turn phase and sub turn,
	independent of the game model
	**/

	public class VisualTurnPhaseModel
	{
		[Inject]
		public GameModel GameModel { private get; set; }

		private Turn TurnPhase;
		private SubTurn SubTurn;

		public VisualTurnPhaseModel()
		{
		}

		public void ChangeTurnPhase(Turn newPhase)
		{
			this.TurnPhase = newPhase;
		}

		public Turn GetCurrentTurnPhase()
		{
			return this.TurnPhase;
		}

		public void StartSubTurn(SubTurn subTurn)
		{
			this.SubTurn = subTurn;
		}

		public SubTurn GetCurrentSubTurn()
		{
			return this.SubTurn;
		}

		public void EndSubTurn()
		{
			// Ending a sub turn resets it to SubTurn.None, which is the value IsInSubTurn tests
			// against.
			this.SubTurn = SubTurn.None;
		}

		public virtual bool IsLocalPlayerPhaseCurrently()
		{
			return IsLocalPlayerPhase(this.TurnPhase);
		}

		public bool IsLocalPlayerPhase(Turn turnPhase)
		{
			bool isLocalPlayerPlants = GameModel.IsLocalPlayerPlants();

			// Example: with the local player on plants, PlantMainPhase gives true and
			// ZombieSurprisePhase gives false; any phase not listed gives false for both sides.
			switch (turnPhase)
			{
				case Turn.ZombieMainPhase:
				case Turn.ZombieSurprisePhase:
					return !isLocalPlayerPlants;
				case Turn.PlantMainPhase:
					return isLocalPlayerPlants;
				default:
					return false;
			}
		}

		public virtual bool IsInSubTurn()
		{
			return this.SubTurn != SubTurn.None;
		}
	}
}
