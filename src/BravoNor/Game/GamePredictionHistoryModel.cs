/*
 * Tracks which records are processed and blocks or unblocks for a given play.
 */
using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Game
{
	public interface GamePredictionHistoryModel
	{
		bool IsBlocked { get; }

		void MarkAsProcessed(Record record);

		bool IsProcessed(Record record);

		void ClearProcessState(Record record);

		void BlockFor(Play play);

		void UnblockFor(Play play);
	}
}
