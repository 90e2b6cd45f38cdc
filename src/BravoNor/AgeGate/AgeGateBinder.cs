using BravoNor.Application;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace BravoNor.AgeGate
{
	/// <summary>
	/// Binds the age validation service that the boot chain starts and refreshes, and the age gate
	/// screen's mediator.
	/// </summary>
	public class AgeGateBinder : MvcsContextBinder
	{
		public AgeGateBinder() { }

		public static AgeGateBinder GetInstance()
		{
			return new AgeGateBinder();
		}

		public override void BindInjections(IInjectionBinder injectionBinder)
		{
			injectionBinder.Bind<AgeValidationService>().To<LocalDataAgeValidationService>().ToSingleton().CrossContext();
		}

		public override void BindMediators(IMediationBinder mediationBinder)
		{
			mediationBinder.Bind<AgeGateScreenView>().To<AgeGateScreenViewMediator>();
		}
	}
}
