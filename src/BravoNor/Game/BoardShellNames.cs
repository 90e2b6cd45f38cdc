/*
 * String constants naming the main board shell and the separate plants and zombies shells.
 */
namespace BravoNor.Game
{
	// ReSharper disable InconsistentNaming
	public static class BoardShellNames
	{
		public const string MAIN_SHELL_NAME = "BoardShell";
		public const string PLANTS_SHELL_NAME = "PlantsShell";
		public const string ZOMBIES_SHELL_NAME = "ZombiesShell";
	}
}
