namespace BravoNor.Core.Services
{
	/// <summary>
	/// Runs one computer play for a player: StartPlay begins it, and UpdatePlay is called once a
	/// frame until it returns true, when the play has been sent.
	/// </summary>
	public interface PlayerBehaviorRunner
	{
		void StartPlay(int playerId);
		bool UpdatePlay();
	}
}
