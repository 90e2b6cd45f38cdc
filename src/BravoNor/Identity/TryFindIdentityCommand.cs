using BravoNor.Application;

namespace BravoNor.Identity
{
	/// <summary>
	/// Searches for the identity again; whoever waits on the finder's signals gets the result.
	/// </summary>
	public class TryFindIdentityCommand : HeroesCommand
	{
		[Inject]
		public IdentityFinderService IdentityFinderService { private get; set; }

		public override void Execute()
		{
			IdentityFinderService.FindIdentity();
		}
	}
}
