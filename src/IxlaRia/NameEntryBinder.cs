/*
 * Registers the name entry feature: a shared NameEntryController, the view's mediator, and the
 * command that NameEntrySetVisibilitySignal runs.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.signal.impl;

namespace IxlaRia
{
	public class NameEntryBinder : BinderHelper
	{
		
		#region BinderHelper implementation
		
		public override void BindInjections ()
		{
			BindTypeToSingleton<NameEntryController>();
		}
		
		public override void BindMediators ()
		{
			BindViewToMediator<NameEntryView, NameEntryMediator>();
		}
		
		public override void BindCommands ()
		{
			BindSignalToCommand<NameEntrySetVisibilitySignal, NameEntrySetVisibilityCommand>();
		}
		
		#endregion
	}
}
