/*
 * Game event data with an event id that may be unset, converted per node into a config and into
 * localized strings.
 */
using BravoNor.Core.Data;
using BravoNor.Utilities;

namespace BravoNor.Game
{
	public interface GameEventData
	{
		bool HasEventId();

		void SetEventId(int eventId);

		GameEventConfig ToGameEventConfig(string nodeId);

		void GenerateLocalizedStrings(LocalizedStringWriter writer, string nodeId);
	}
}
