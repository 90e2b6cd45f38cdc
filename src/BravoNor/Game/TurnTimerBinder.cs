/*
 * Registers the turn timer pieces with the strange context. These are the singleton factory,
 * stack, time provider and two signals, the mediator for TurnTimerViewController, and the commands
 * that run when the main, interrupt or mulligan phase timer completes or when turn time is
 * increased for an effect.
 */
using BravoNor.Application;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace BravoNor.Game
{
	public class TurnTimerBinder : MvcsContextBinder
	{
		public override void BindInjections(IInjectionBinder injectionBinder)
		{
			injectionBinder.Bind<TurnTimerFactory>().ToSingleton();
			injectionBinder.Bind<TurnTimerStack>().ToSingleton();
			injectionBinder.Bind<TurnTimeProvider>().ToSingleton();
			injectionBinder.Bind<TurnTimerStartedSignal>().ToSingleton();
			injectionBinder.Bind<TurnForcedToEndSignal>().ToSingleton();
		}

		public override void BindMediators(IMediationBinder mediationBinder)
		{
			mediationBinder.Bind<TurnTimerViewController>().To<TurnTimerViewMediator>();
		}

		public override void BindCommands(ICommandBinder commandBinder)
		{
			commandBinder.Bind<MainPhaseTurnTimerCompleteSignal>().To<HandleMainPhaseTurnTimerCompleteCommand>();
			commandBinder.Bind<InterruptPhaseTurnTimerCompleteSignal>().To<HandleInterruptPhaseTurnTimerCompleteCommand>();
			commandBinder.Bind<MulliganPhaseTurnTimerCompleteSignal>().To<HandleMulliganPhaseTurnTimerCompleteCommand>();
			// TriggeredAbilityEffectAnimation dispatches this signal on start, so every triggered
			// ability animation runs IncreaseTurnTimeForEffectCommand.
			commandBinder.Bind<IncreaseTurnTimeForEffectSignal>().To<IncreaseTurnTimeForEffectCommand>();
		}
	}
}
