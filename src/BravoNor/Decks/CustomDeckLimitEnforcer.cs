/*
 * Tells callers whether the player has reached the custom deck limit, and shows the localized
 * error box for that case. Both the count and the limit come from PlayerDeckProvider, so this
 * class holds no state of its own.
 */
namespace BravoNor.Decks
{
	using strange.extensions.injector.api;
	using Common;
	using Engine;
	using Utilities;

	public class CustomDeckLimitEnforcer
	{
		const string TOO_MANY_DECKS_LOC_KEY = @"DECK_SELECT_TOO_MANY_CUSTOM_DECKS";
		
		[Inject]
		public PlayerDeckProvider PlayerDeckProvider { private get; set; }
		
		[Inject]
		public LocalizationMapper LocalizationMapper { private get; set; }

		[Inject]
		public ShowGenericErrorMessageBoxSignal ShowGenericErrorMessageBoxSignal { private get; set; }
		
		public bool IsAtCustomDeckLimit()
		{
			// Counts custom decks across all factions. GetCustomDeckCount leaves out recipe decks,
			// so with a limit of 90 the player is at the limit once 90 other decks exist.
			return PlayerDeckProvider.GetCustomDeckCount(FactionType.All) >= PlayerDeckProvider.GetCustomDeckLimit();
		}

		public void ShowAtCustomDeckLimitMessage()
		{
			string formatString = LocalizationMapper.TranslateString(TOO_MANY_DECKS_LOC_KEY);
			// The limit fills the {0} placeholder of the translated text.
			string message = string.Format(formatString, PlayerDeckProvider.GetCustomDeckLimit());
			
			ShowGenericErrorMessageBoxSignal.Dispatch(new GenericErrorMessageBoxParameters
			                                          {
				                                          AutomationId = @"TooManyDecks",
				                                          MessageAlreadyLocalized = true,
				                                          MessageText = message
			                                          });
		}
	}
}
