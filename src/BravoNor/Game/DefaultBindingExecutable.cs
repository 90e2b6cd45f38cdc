using BravoNor.Engine.Utilities;
using strange.extensions.command.api;

namespace BravoNor.Game
{
	/// <summary>
	/// The configuration chain of a PvE match: the opponent's difficulty is set before the game
	/// is set up from the node, the turn structure follows the node, and the game events, in-game
	/// quests and AI configuration come last.
	/// </summary>
	public class DefaultBindingExecutable : IExecutable
	{
		private readonly ICommandBinding Binding;

		public DefaultBindingExecutable(ICommandBinding binding)
		{
			this.Binding = binding;
		}

		public void Execute()
		{
			this.Binding
				.To<InitializeDynamicDifficultyCommand>()
				.To<InitializeGameStateCommand>()
				.To<AddTurnStructureCommand>()
				.To<InitializeGameEventsCommand>()
				.To<InitializeInGameQuestsCommand>()
				.To<LoadDefaultAiConfigurationCommand>()
				;
		}
	}
}
