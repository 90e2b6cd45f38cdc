/*
 * Registers the inbox feature: one shared InboxController, a single InboxMessageActionSignal
 * instance for the views that inject it, the list view's mediator, and the commands run by the
 * show and action signals.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.signal.impl;

namespace IxlaRia
{
	public class InboxViewBinder : BinderHelper
	{
        public InboxViewBinder()
        {
            
        }

        #region BinderHelper implementation

        public override void BindInjections()
        {
            BindTypeToSingleton<InboxController>();
            BindTypeToSingleton<InboxMessageActionSignal>();
        }

        public override void BindMediators()
        {
            BindViewToMediator<InboxListView, InboxListMediator>();
        }

		public override void BindCommands ()
		{
			BindSignalToCommand<InboxShowViewSignal, InboxShowViewCommand>();
			BindSignalToCommand<InboxMessageActionSignal, InboxMessageActionCommand>();
		}

		#endregion
	}
}
