/*
 * Supplies the computer player's search settings for a given faction.
 */
using BravoNor.Engine;

namespace BravoNor.Core.AI
{
	public interface AiConfigurationFactory
	{
		AiConfiguration GetAiConfigurationForFaction(FactionType faction);
	}
}
