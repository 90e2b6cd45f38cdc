/*
 * Base command that logs, on the COMMANDS channel, when a command is retained and how many seconds
 * pass before it is released. Retain stores a real-time stamp that Release subtracts from the
 * current time.
 */
using Channels = BravoNor.Engine.LogChannels;
using System;
using System.Security;
using UnityEngine;
using strange.extensions.command.impl;
using BravoNor.Engine;

namespace BravoNor.Application
{
	public class HeroesCommand : Command
	{
		[Inject]
		public ChannelLogger CommandLogger { protected get; set; }

		float RetainStartTime;

		public override void Retain()
		{
			CommandLogger.LogDebug(LogChannels.COMMANDS, () => {
				return "Retaining " + GetType().Name + " command.";
			});

			RetainStartTime = GetRealtimeSinceStartup();

			base.Retain();
		}

		public override void Release()
		{
			// If Release runs without a prior Retain, RetainStartTime is still 0, so the reported
			// time is the time since startup.
			float elapsedTime = GetRealtimeSinceStartup() - RetainStartTime;
			CommandLogger.LogDebug(LogChannels.COMMANDS, () => {
				return "Releasing " + GetType().Name + " command after " + elapsedTime.ToString("0.0000") + " seconds.";
			});

			base.Release();
		}

		/// <summary>
		/// If reading Unity's clock throws MissingMethodException or SecurityException, 0 is
		/// returned so the timing log does not stop the command.
		/// </summary>
		private float GetRealtimeSinceStartup()
		{
			try
			{
				return Time.realtimeSinceStartup;
			}
			catch (MissingMethodException)
			{
				return 0f;
			}
			catch (SecurityException)
			{
				return 0f;
			}
		}
	}
}
