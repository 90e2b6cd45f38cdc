using BravoNor.Core.Utilities;

namespace BravoNor.Game
{
	/// <summary>
	/// Tells the board that a lane became a place a card can be played to, on the side of the
	/// player the card belongs to.
	/// </summary>
	public class ValidLocationSignalDispatcher
	{
		[Inject]
		public GameModel GameModel { private get; set; }

		[Inject]
		public LaneBecamePlayableAllyLocationSignal AllyLocationSignal { private get; set; }

		[Inject]
		public LaneBecamePlayableOpponentLocationSignal OpponentLocationSignal { private get; set; }

		public virtual void SendBecamePlayableLocationSignal(int cardId, int laneId)
		{
			if (GameModel.IsLocalPlayersCard(cardId))
			{
				AllyLocationSignal.Dispatch(laneId);
			}
			else
			{
				OpponentLocationSignal.Dispatch(laneId);
			}
		}
	}
}
