/*
 * Persists logger history and is IDisposable, so owners dispose it after use.
 */
using System;

namespace BravoNor.Common
{
	public interface LoggerHistoryPersistor : IDisposable
	{
		void Persist();
	}
}
