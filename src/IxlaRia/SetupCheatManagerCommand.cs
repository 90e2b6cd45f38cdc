using UnityEngine;

namespace IxlaRia
{
	/// <summary>
	/// 	Directs the cheat to be set up.
	/// </summary>
	public class SetupCheatManagerCommand : strange.extensions.command.impl.Command 
	{
		[Inject] public IIxlaRiaCheats FarmCheats { get; set; }

		/// <summary>
		/// 	Sets up the cheats in the game.
		/// </summary>
		public override void Execute()
		{
			FarmCheats.Setup ();
		}
	}
}
