/*
 * Chooses how a PvP AI opponent behaves: off, normal play, or only ending turns.
 */
using BravoNor.PVP;
using BravoNor.Core.Data;

namespace BravoNor.Game
{
	public enum PvpAIStrategy
	{
		Disabled,
		Normal, 
		OnlyEndsTurns
	}
}
