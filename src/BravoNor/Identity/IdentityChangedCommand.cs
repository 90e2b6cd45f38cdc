/*
 * Handles an identity change. It stops the status broadcaster, waits for the Swrve component to
 * prepare, and then loads the PleaseRestart scene.
 */
using BravoNor.Application;
using BravoNor.Swrve;
using UnityEngine.SceneManagement;

namespace BravoNor.Identity
{
	public class IdentityChangedCommand : HeroesCommand
	{
		[Inject]
		public IHeroesSwrveComponent HeroesSwrveComponent
		{
			private get;
			set;
		}

		[Inject]
		public NimbleNexusStatusBroadcaster NimbleNexusStatusBroadcaster
		{
			private get;
			set;
		}

		public override void Execute()
		{
			// Retain keeps the command alive until the Swrve callback releases it.
			Retain();
			NimbleNexusStatusBroadcaster.Stop();
			HeroesSwrveComponent.PrepareForIdentityChange(OnSwrveShutdown);
		}

		private void OnSwrveShutdown()
		{
			SceneManager.LoadScene("PleaseRestart");
			Release();
		}
	}
}
