/*
 * DateTimeFactory that returns the system clock's current UTC time.
 */
using System;

namespace BravoNor.Multiplayer.Networking
{
	public class SystemDateTimeFactory : DateTimeFactory
	{
		public DateTime UtcNow()
		{
			return DateTime.UtcNow;
		}
	}
}
