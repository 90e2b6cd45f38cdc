using BravoNor.Application;
using BravoNor.Identity;
using strange.extensions.signal.impl;

namespace BravoNor.Cheats
{
	public class ResetCurrentUserSignal : Signal
	{
	}

	/// <summary>
	/// Replaces the stored user with an empty one.
	/// </summary>
	public class ResetCurrentUserCommand : HeroesCommand
	{
		[Inject] public UserService UserService { private get; set; }

		public override void Execute()
		{
			UserService.ResetCurrentUser();
		}
	}
}
