/*
 * Counts wins and losses per progression id and node index, with calls to clear, save and dump the
 * counts to the log.
 */
namespace BravoNor.Progression
{
	public interface PvEProgressTracker
	{
		void RecordWin(int progressionId, int nodeIndex);
		void RecordLoss(int progressionId, int nodeIndex);

		int GetWins(int progressionId, int nodeIndex);
		int GetLosses(int progressionId, int nodeIndex);

		void ClearAllProgress();
		void ClearProgressForProgressionNode (int progressionId, int nodeIndex);
		void Save();
		void DumpProgressToLog();
	}
}
