/*
 * Injection context for the automated game player. It maps the base bindings first, then the PvE
 * common bindings, then the regular game initialization bindings. It hands
 * GameContextStartedSignal to the base class as its start signal.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using BravoNor.Game;
using strange.extensions.signal.impl;

namespace BravoNor.Cheats.Automation
{
	public class AutomatedGamePlayerContext : BaseContext
	{
		public AutomatedGamePlayerContext (MonoBehaviour view, bool autoStartup) : base (view, autoStartup)
		{
		}

		protected override void mapBindings ()
		{
			base.mapBindings ();

			PvEGameContextMapper pveGameContextMapper = new PvEGameContextMapper (this);

			pveGameContextMapper.MapCommonBindings ();
			pveGameContextMapper.MapRegularGameInitializationBindings ();
		}

		protected override Signal GetStartSignal ()
		{
			return injectionBinder.GetInstance<GameContextStartedSignal> ();
		}
	}
}
