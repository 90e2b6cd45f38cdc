/*
 * Base for blocking network checks. OnExecute retains the command and runs CheckNetwork.
 * Subclasses release the command on success, and wire OnRetry and OnQuit into their failure
 * prompts. OnRetry just runs the check again while the command stays retained.
 */
using BravoNor.Application;

using UnityEngine;

namespace BravoNor.PC
{
	public abstract class BaseNetworkCheck : TimedCommand
	{
		protected const string K_SCREEN_NAME = "NetworkErrorScreen";

		protected abstract void CheckNetwork();

		protected BaseNetworkCheck()
		{
		}

		protected override void OnExecute()
		{
			Retain();
			CheckNetwork();
		}

		protected void OnQuit()
		{
			UnityEngine.Application.Quit();
		}

		protected void OnRetry()
		{
			CheckNetwork();
		}
	}
}
