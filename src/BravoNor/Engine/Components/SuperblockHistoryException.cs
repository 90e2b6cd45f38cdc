/*
 * An exception for a missing roll, with the event id included in its message.
 */
using System;

namespace BravoNor.Engine.Components
{
	public class SuperblockHistoryException : Exception
	{
		public SuperblockHistoryException (int eventId)
			:base("No roll found for event: " + eventId)
		{
		}
	}
}
