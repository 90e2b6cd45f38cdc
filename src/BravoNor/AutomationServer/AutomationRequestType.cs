/*
 * Kinds of automation request; None is first, so it is value 0 and the default for an unset field.
 */
namespace BravoNor.AutomationServer
{
	public enum AutomationRequestType
	{
		None,

		Tap,
		Scroll,
		DragAndDrop,
		GetMessageHierarchy,
		KeepAlive,
		Ping,
		Quit,
		Screenshot,
		Cheat,

		Error,
		GetLocalizedText,
		GetProgressionConfiguration,
		GetUnlockedHeroes,
		StartGame,
		GetOffers,
		GetAllObjects,
		GetCardList,
		GetUserId,
		GetPackOpeningStats,
		GetLoadTimeList
	}
}
