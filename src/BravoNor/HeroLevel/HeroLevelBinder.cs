/*
 * Wires the hero-level feature into the Strange IoC context. It binds the cost calculator, the
 * cost service and two signals as cross-context singletons, maps each signal to its commands, and
 * pairs the inspection view with its mediator.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Game;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.mediation.api;

namespace BravoNor.HeroLevel
{
  public class HeroLevelBinder : MvcsContextBinder
	{
	  /// <summary>
	  /// Returns a new binder on every call; nothing is cached.
	  /// </summary>
	  public static HeroLevelBinder GetInstance()
	  {
		return new HeroLevelBinder();
	  }

	  public override void BindInjections(strange.extensions.injector.api.IInjectionBinder injectionBinder)
	  {
		// CrossContext makes these singletons injectable from other Strange contexts as well as
		// this one.
		injectionBinder.Bind<HeroLevelCostsCalculator>()
			.To<InventoryHeroLevelCostsCalculator>()
			.ToSingleton()
		.CrossContext();
		
		injectionBinder.Bind<LevelUpHeroSignal>()
			.ToSingleton()
		.CrossContext();

		injectionBinder.Bind<ShowHeroInspectionScreenSignal>()
			.ToSingleton()
		.CrossContext();

		injectionBinder.Bind<HeroLevelCostsService>()
			.To<InventoryBasedHeroLevelCostsService>()
			.ToSingleton()
		.CrossContext();
	  }

	  public override void BindCommands(ICommandBinder commandBinder)
	  {
		commandBinder.Bind<ShowHeroInspectionScreenSignal>()
			.To<ShowHeroInspectionScreenCommand>();

		// InSequence runs each command after the previous one completes, so the purchase overlay
		// is shown before the level-up command and hidden after it.
		commandBinder.Bind<LevelUpHeroSignal>()
			.To<Purchasing.ShowPurchaseOverlayCommand>()
			.To<LevelUpHeroCommand>()
			.To<Store.HidePurchaseOverlayCommand>()
		.InSequence();
	  }

	  public override void BindMediators(IMediationBinder mediationBinder)
	  {
		mediationBinder.Bind<HeroInspectionView>()
			.To<HeroInspectionMediator>();
	  }
	}
}
