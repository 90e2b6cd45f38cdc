/*
 * Builds a RecordProcessor from a game event config.
 */
using BravoNor.Core.Data;

namespace BravoNor.Game
{
	public interface GameEventRecordProcessorFactory
	{
		RecordProcessor CreateProcessor(GameEventConfig config);
	}
}
