namespace BravoNor.DeckEditor
{
	public enum DeckEditUsageStatus
	{
		/// <summary>
		/// Unknown is 0 and is the default.
		/// </summary>
		Unknown,        // No decision being made
		EmptyDeck,      // Exited without overwriting original deck (either cancelled or tapped 'finish later' with empty deck for first time)
		FinishLater,    // Tapped 'finish later' with existing deck or with empty deck for 2nd and subsequent times
		Finished,       // Tapped 'done'
		FinishForMe     // Auto-filled with 'finish for me'
	}
}
