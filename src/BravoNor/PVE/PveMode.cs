/*
 * Kinds of PvE game, with NotPve as the default value.
 */
namespace BravoNor.PVE
{
	public enum PveMode
	{
		NotPve,
		Test,
		FTUE,
		Progression,
		DailyBattle
	}
}
