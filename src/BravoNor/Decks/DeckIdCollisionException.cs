/*
 * Exception that PlayerDeckProviderImpl.AddDeck throws when a deck id already exists.
 */
using System;

namespace BravoNor.Decks
{
	public class DeckIdCollisionException : Exception
	{
		public DeckIdCollisionException(string msg) : base(msg)
		{
		}
	}
}
