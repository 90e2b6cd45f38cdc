/*
 * Maps a PvE game context: it keeps the base mapping and only replaces the service bindings with
 * the local set from PvEGameServiceBinder.
 */
using strange.extensions.command.api;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.mediation;
using UnityEngine;

namespace BravoNor.Game
{
	public class PvEGameContextMapper : GameContextMapper
	{
		public PvEGameContextMapper(MVCSContext context)
				: base(context)
		{
		}

		protected override void BindServices(IInjectionBinder injectionBinder)
		{
			PvEGameServiceBinder.AddBindings(injectionBinder);
		}
	}
}
