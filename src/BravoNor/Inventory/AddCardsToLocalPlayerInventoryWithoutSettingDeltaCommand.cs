/*
 * Runs the same card changes as its base command, but the delta inventory is neither changed nor
 * written.
 */
using BravoNor.Engine.Data;
using BravoNor.Utilities;
using strange.extensions.command.impl;

namespace BravoNor.Inventory
{
	public class AddCardsToLocalPlayerInventoryWithoutSettingDeltaCommand : AddCardsToLocalPlayerInventoryCommand
	{
		public AddCardsToLocalPlayerInventoryWithoutSettingDeltaCommand() : base() { }

        protected override bool UpdateInventoryDelta
        {
            get
            {
                return false;
            }
        }
	}
}
