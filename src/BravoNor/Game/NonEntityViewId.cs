namespace BravoNor.Game
{
	/// <summary>
	/// Ids for views with no entity; values run from 0 to 9, and Unused is 1.
	/// </summary>
	public enum NonEntityViewId
	{
		LocalMulliganScreen,
		Unused,
		AllySunCounter,
		OpponentSunCounter,
		AllyLife,
		OpponentLife,
		AllyHand,
		OpponentHand,
		AllySuperblockHand,
		OpponentSuperblockHand
	}
}
