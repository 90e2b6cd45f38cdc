/*
 * Registers the identity settings feature: one IdentitySettingsController shared by both
 * mediators, mediators for the entry row and menu views, and the command run by
 * IdentitySettingsSetVisibilitySignal.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.signal.impl;

namespace IxlaRia
{
	public class IdentitySettingsViewBinder : BinderHelper
	{

		#region BinderHelper implementation

		public override void BindInjections ()
		{
			BindTypeToSingleton<IdentitySettingsController>();
		}

		public override void BindMediators ()
		{
			BindViewToMediator<IdentitySettingsEntryView, IdentitySettingsEntryMediator>();
			BindViewToMediator<IdentitySettingsMenuView, IdentitySettingsMenuMediator>();
			
		}

		public override void BindCommands ()
		{
			BindSignalToCommand<IdentitySettingsSetVisibilitySignal, IdentitySettingsSetVisibilityCommand>();
			
		}

		#endregion
	}
}
