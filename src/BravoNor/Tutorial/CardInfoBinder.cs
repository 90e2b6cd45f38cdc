/*
 * Registers the card inspection, hero select colour description, superpower stack and reward card
 * view types with the StrangeIoC injection, command and mediation binders. Signals bound here as
 * cross-context singletons are one shared instance, so a dispatch from any context runs the
 * command that BindCommands pairs with that signal. Screen request types bound To themselves get a
 * new instance on each injection. GetInstance returns a new binder on every call.
 */
using BravoNor.Application;

namespace BravoNor.Tutorial
{
    public class CardInfoBinder : MvcsContextBinder
    {
        public static CardInfoBinder GetInstance()
        {
            return new CardInfoBinder();
        }

        public override void BindInjections(strange.extensions.injector.api.IInjectionBinder injectionBinder)
        {
            // ToSingleton with CrossContext gives every context the same provider and factory
            // instance.
            injectionBinder.Bind<CardInspection.KeywordAbilityInfoProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<CardInspection.CardInspectionPanelTextDataFactory>().ToSingleton().CrossContext();
            // Without ToSingleton each injection builds a new request, so state set on one screen
            // request does not carry over to the next.
            injectionBinder.Bind<CardInspection.CardInspectionLoadableScreenRequest>().To<CardInspection.CardInspectionLoadableScreenRequest>();
            injectionBinder.Bind<CardInspection.CardInspectionOverlayLoadableScreenRequest>().To<CardInspection.CardInspectionOverlayLoadableScreenRequest>();
            injectionBinder.Bind<HeroSelect.CardColorDescriptionLoadableScreen>().To<HeroSelect.CardColorDescriptionLoadableScreen>();
            injectionBinder.Bind<UI.SuperpowerStackScreenRequest>().To<UI.SuperpowerStackScreenRequest>();
            injectionBinder.Bind<HeroSelect.ShowCardColorDescriptionSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CardInspection.ShowCardInspectionOverlaySignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<Game.DismissCardInspectionSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CardInspection.CraftTransactionStartedSignal>().ToSingleton().CrossContext();
			// The interface maps to its implementation across contexts but not as a singleton, so
			// each injection gets a new factory.
			injectionBinder.Bind<UI.RewardFactory.IRewardCardViewFactory>().To<UI.RewardFactory.RewardCardViewFactory>().CrossContext();
            injectionBinder.Bind<UI.RewardFactory.ShowRewardCardViewSignal>().ToSingleton().CrossContext();
		}

        public override void BindCommands(strange.extensions.command.api.ICommandBinder commandBinder)
        {
            // Each dispatch of the signal creates and executes a new instance of the paired
            // command.
            commandBinder.Bind<HeroSelect.ShowCardColorDescriptionSignal>().To<HeroSelect.ShowCardColorDescriptionCommand>();
            commandBinder.Bind<CardInspection.ShowCardInspectionOverlaySignal>().To<CardInspection.ShowCardInspectionOverlayCommand>();
            commandBinder.Bind<UI.ShowSuperpowerStackScreenSignal>().To<UI.ShowSuperpowerStackScreenCommand>();
            commandBinder.Bind<CardInspection.CraftTransactionStartedSignal>().To<CardInspection.AutoCompleteCraftingQuestsCommand>();
			commandBinder.Bind<UI.RewardFactory.ShowRewardCardViewSignal>().To<UI.RewardFactory.ShowRewardCardViewCommand>();
        }

        public override void BindMediators(strange.extensions.mediation.api.IMediationBinder mediationBinder)
        {
            // The mediator is created and attached when a SuperpowerStackView registers with the
            // context.
            mediationBinder.Bind<UI.SuperpowerStackView>().To<UI.SuperpowerStackViewMediator>();
        }

    }
}
