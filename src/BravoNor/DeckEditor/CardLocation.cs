/*
 * Card location values; Invalid is zero, the default for an unset field.
 */
using BravoNor.Game;
using BravoNor.Common;

namespace BravoNor.DeckEditor
{
	public enum CardLocation
	{
		Invalid,
		Superpower,
		Deck,
		Owned,
		Unowned
	}
}
