/*
 * Generates and returns a session id and reports the launch type.
 */
using System;

namespace BravoNor.Common
{
	public interface SessionInfoProvider
	{
		void GenerateNewSessionID();

		String GetSessionID();
		string GetLaunchType();
	}
}
