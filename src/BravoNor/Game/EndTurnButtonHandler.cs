/*
 * Contract for the end-turn button's actions and the state changes it asks for.
 */
namespace BravoNor.Game
{
	public interface EndTurnButtonHandler
	{
		void EndTurn();

		void DispatchTriedToEndTurnSignal();

		void SetOptionalEarlyEnd();

		void SetDone();

		void DisableButtonTemporarily();
	}
}
