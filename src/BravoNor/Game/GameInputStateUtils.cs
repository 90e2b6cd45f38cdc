/*
 * Groups the three input states in which a card play waits for a target or card choice, including
 * superblock targeting.
 */
namespace BravoNor.Game
{
	public class GameInputStateUtils
	{
		public GameInputStateUtils ()
		{
		}

		public static bool IsChooseTargetForPlayCardState(GameInputState inputState)
		{
			return inputState == GameInputState.SelectPlayCardTarget || inputState == GameInputState.SelectCardToPlayActive || inputState == GameInputState.SelectPlaySuperblockTarget;
		}
	}
}
