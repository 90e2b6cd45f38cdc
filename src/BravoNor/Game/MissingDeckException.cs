/*
 * Exception for a deck id that could not be found; the message includes the id.
 */
using System;

namespace BravoNor.Game
{
	public class MissingDeckException : Exception
	{
		public MissingDeckException(string deckId) : base("No deck by id: " + deckId)
		{
		}
	}
}
