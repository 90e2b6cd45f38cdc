/*
 * Hides the opponent's chosen name until it is validated. The stored name is replaced with the
 * hero id at once, and the original is sent to a fresh validation request. Only when that request
 * calls back is the validated name restored and OpponentNameUpdatedSignal dispatched. If no
 * callback ever comes, the hero id stays as the name.
 */
namespace BravoNor.Game
{
    public class PlayerNameSanitizer
    {
		[Inject]
		public GameConfig GameConfig { private get; set; }
		[Inject]
		public OpponentNameUpdatedSignal OpponentNameUpdatedSignal { private get; set; }
		[Inject]
		public PlayerNameValidationRequestFactory RequestFactory { private get; set; }

        public virtual void SanitizeOpponentName() {
			string originalName = GameConfig.OpponentSelectionData.PlayerName;
			GameConfig.OpponentSelectionData.PlayerName = GameConfig.OpponentSelectionData.HeroId;

			PlayerNameValidationRequest request = RequestFactory.Create();
			// The original name is captured before the overwrite, so validation checks what the
			// opponent entered, not the hero id.
			request.ValidateName(originalName, OnOpponentNameValidatedCallBack);
        }

		private void OnOpponentNameValidatedCallBack(string validatedName) {
			GameConfig.OpponentSelectionData.PlayerName = validatedName;
			OpponentNameUpdatedSignal.Dispatch();
		}
    }
}
