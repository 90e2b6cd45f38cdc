/*
 * Abstracts the UTC clock. SystemDateTimeFactory returns the real system time.
 */
using System;

namespace BravoNor.Multiplayer.Networking
{
	public interface DateTimeFactory
	{
		DateTime UtcNow();
	}
}
