/*
 * Music sync step sizes; Ignore is the default value, zero.
 */
namespace BravoNor.Game
{
	public enum MusicSynchAction
	{
		Ignore,
		Quarter,
		Eight,
		Note,
		HalfNote
	}
}
