/*
 * Registers the DrateDor registration wiring with the injection context. Both controller
 * interfaces are bound as singletons, two views are bound to their mediators, and three signals
 * are bound to the commands they trigger.
 */
using BravoNor.Core;

namespace IxlaRia
{
	public class DrateDorViewBinder : BinderHelper
    {
       
		public override void BindInjections()
		{
			// Singleton binding gives every command and mediator the same controller instance, so
			// the stored email and loaded view persist between calls.
			BindTypeToSingleton<IDrateDorLoginController, IxlaRiaDrateDorLoginViewController>();
			BindTypeToSingleton<IDrateDorRegistrationSuccessfulController, IxlaRiaDrateDorSuccessfullyCreatedViewController>();
		}

		public override void BindMediators()
		{
			BindViewToMediator<DrateDorLoginView, DrateDorLoginMediator>();
			BindViewToMediator<DrateDorSuccessfullyCreatedView, DrateDorSuccessfullyCreatedViewMediator>(); 
		}

		public override void BindCommands()
        {
			BindSignalToCommand<OpenDrateDorLoginViewSignal, OpenDrateDorLoginViewCommand>();
			BindSignalToCommand<ShowDrateDorCreatedViewSignal, ShowDrateDorCreatedViewCommand>(); 
			BindSignalToCommand<CheatCloseRegistrationSuccessViewSignal, CheatCloseRegistrationSuccessViewCommand>(); 		
		}
    }
}    
