/*
 * Declares the signal that carries visibility parameters for the persona conflict resolver, and
 * the command bound to it. Only a Show action does work: it clears the soft-restart flag in
 * config, then asks the resolver to handle the conflict. Hide and Toggle do nothing.
 */
using System;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace IxlaRia
{
	public class IdentityPersonaConflictResolverSetVisibilitySignal : Signal<SocialViewVisibilityParams>{};

	public class IdentityPersonaConflictResolverSetVisibilityCommand : Command
	{
		[Inject]
		public IdentityConflictResolver ConflictResolver { private get; set; }

		[Inject]
		public IIxlaRiaConfig IxlaRiaConfig { private get; set; }

		[Inject]
		public SocialViewVisibilityParams Params { get; set; }

		public override void Execute ()
		{
			switch (Params.Action)
			{
			case SocialViewLayerAction.Hide:
				{
					break;
				}
			case SocialViewLayerAction.Show:
				{
					IxlaRiaConfig.IsAppSoftRestarting = false;
					ConflictResolver.HandleConflict();
					break;
				}
			case SocialViewLayerAction.Toggle:
				{
					break;
				}
			}
		}
	}
}
