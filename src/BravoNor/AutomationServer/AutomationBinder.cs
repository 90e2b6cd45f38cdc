using BravoNor.Application;
using BravoNor.Utilities;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace BravoNor.AutomationServer
{
	/// <summary>
	/// Binds the automation time recorder with its data, the automation server controller, the
	/// timing step views and, in an automation build, the server's start with the program's.
	/// </summary>
	public class AutomationBinder : MvcsContextBinder
	{
		public AutomationBinder() { }

		public static AutomationBinder GetInstance()
		{
			return new AutomationBinder();
		}

		public override void BindInjections(IInjectionBinder injectionBinder)
		{
			// The recorder already holds AppStart, recorded before the context existed.
			DefaultAutomationTimeRecorder timeRecorder = DefaultAutomationTimeRecorder.GetInstance();
			injectionBinder.Bind<AutomationTimeRecorder>().ToValue(timeRecorder).CrossContext();
			injectionBinder.Bind<AutomationServerData>().ToValue(timeRecorder.Data).CrossContext();
			// Only an automation build answers automation requests; elsewhere requests are dropped.
			if (DefineReader.GetInstance().IsAutomationEnvironment())
			{
				injectionBinder.Bind<AutomationServerControllerInterface>().To<AutomationServerController>().ToSingleton().CrossContext();
			}
			else
			{
				injectionBinder.Bind<AutomationServerControllerInterface>().To<DummyAutomationServerController>().ToSingleton().CrossContext();
			}
		}

		public override void BindCommands(ICommandBinder commandBinder)
		{
			// Bound before the start sequence, so the server listens from the first step of the boot.
			if (DefineReader.GetInstance().IsAutomationEnvironment())
			{
				commandBinder.Bind<AppStartSignal>().To<AutomationServerStartCommand>();
			}
		}

		public override void BindMediators(IMediationBinder mediationBinder)
		{
			mediationBinder.Bind<TimingStepView>().To<TimingStepViewMediator>();
		}
	}
}
