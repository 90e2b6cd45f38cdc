/*
 * Wires the hero reward flow into the injector, mediation and command binders. The signals are
 * cross-context singletons, so a dispatch from any context reaches the commands bound below. Those
 * commands chain the flow: unlocking shows the choice screen, completing a choice shows the
 * selected narration, and dismissing that narration shows the post-selection screen.
 */
using BravoNor.HeroReward;
using BravoNor.HeroSelect;

namespace BravoNor.Common
{
  public class HeroRewardBinder : BravoNor.Application.MvcsContextBinder
  {
    public HeroRewardBinder()
    {
    }

    public static HeroRewardBinder GetInstance()
    {
      return new HeroRewardBinder();
    }

    public override void BindInjections(strange.extensions.injector.api.IInjectionBinder binder)
    {
      // Without ToSingleton, these bindings give each injection its own instance instead of a
      // shared one.
      binder.Bind<HeroRewardChoiceCardViewFactory>().CrossContext();
      binder.Bind<NarrativeLoadableScreen>().To<NarrativeLoadableScreen>().CrossContext();
      binder.Bind<HeroRewardChoiceLoadableScreen>().To<HeroRewardChoiceLoadableScreen>().CrossContext();

      // The two narrative screen managers are shared singletons, unlike the screens above.
      binder.Bind<HeroPurchasedNarrativeScreenManager>().ToSingleton().CrossContext();
      binder.Bind<ProgressionNarrativeScreenManager>().ToSingleton().CrossContext();
      binder.Bind<HeroRewardChoiceConfigBuilder>().To<InventoryBasedHeroRewardChoiceConfigBuilder>().CrossContext();

      binder.Bind<HeroRewardChoiceCompleteSignal>().ToSingleton().CrossContext();
      binder.Bind<HeroRewardChoiceUnlockedSignal>().ToSingleton().CrossContext();
      binder.Bind<HeroRewardNarrativeDismissedSignal>().ToSingleton().CrossContext();
      binder.Bind<HeroRewardChoiceLoadedSignal>().ToSingleton().CrossContext();
      binder.Bind<HeroRewardChoiceStartSignal>().ToSingleton().CrossContext();
      binder.Bind<HeroRewardChoiceBeginSubresourceLoadSignal>().ToSingleton().CrossContext();
    }

    public override void BindMediators(strange.extensions.mediation.api.IMediationBinder mediationBinder)
    {
      // Each HeroRewardChoiceView gets a HeroRewardChoiceViewMediator attached when it registers
      // with the context.
      mediationBinder.Bind<HeroRewardChoiceView>().To<HeroRewardChoiceViewMediator>();
    }

    public override void BindCommands(strange.extensions.command.api.ICommandBinder commandBinder)
    {
      commandBinder.Bind<HeroRewardChoiceUnlockedSignal>().To<ShowHeroRewardChoiceScreenCommand>();
      commandBinder.Bind<HeroRewardChoiceCompleteSignal>().To<ShowHeroSelectedNarrationScreenCommand>();
      commandBinder.Bind<HeroRewardNarrativeDismissedSignal>().To<ShowPostHeroSelectedNarrationScreenCommand>();
    }
  }
}
