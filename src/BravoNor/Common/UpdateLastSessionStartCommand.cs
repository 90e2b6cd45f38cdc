/*
 * Stores the current UTC time, taken from the injected DateTimeFactory, as the user's
 * LastSessionStarted date through UserService when the command executes.
 */
using BravoNor.Application;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.Common
{
	public class UpdateLastSessionStartCommand : HeroesCommand
	{
		[Inject]
		public UserService UserService { private get; set; }

		[Inject]
		public DateTimeFactory DateTimeFactory { private get; set; }

		public override void Execute()
		{
			System.DateTime now = DateTimeFactory.UtcNow();
			UserService.SetDate(NamedDates.LastSessionStarted, now);
		}
	}
}
