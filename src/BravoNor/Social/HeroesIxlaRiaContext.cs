/*
 * Strange context for the social layer. It replaces or adds injection bindings, maps social views
 * to their mediators, and maps the challenge menu's two deck selection signals to their commands.
 * Singletons bound here are shared by every mediator and command resolved from this context. That
 * sharing is how the challenge mediator and its commands see the same model and parser.
 */
using IxlaRia;
using strange.extensions.context.impl;
using UnityEngine;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Game;
using static BravoNor.Social.HeroesFriendsMenuControllerMediator;
using BravoNor.DeckRecipes;
using BravoNor.DeckEditor;
using BravoNor.Quests;
using BravoNor.Store;
using BravoNor.Common;
using BravoNor.UI.FancyDeckSelector;
using BravoNor.DeckEditor.Selector;
using BravoNor.DeckSelector;
using BravoNor.Application;

namespace BravoNor.Social
{
    public class HeroesIxlaRiaContext : IxlaRiaInterfaceContext
	{
		public HeroesIxlaRiaContext(MonoBehaviour view) : base(view)
		{
		}

		protected override void BindClientInjectorBindings()
		{
			// Unbinding first makes the following binding replace any earlier one for this type.
			// Without ToSingleton, each injection receives a new instance.
			injectionBinder.Unbind<ShowDrateDorCreatedViewSignal>();
			injectionBinder.Bind<ShowDrateDorCreatedViewSignal>().To<ShowDrateDorCreatedViewSignal>();

			injectionBinder.Bind<HeroesChallengeMetadataParser>().ToSingleton();
			injectionBinder.Bind<DeckSelectedSignal>().ToSingleton();
			injectionBinder.Bind<RefreshDeckSelectionSignal>().ToSingleton();
			injectionBinder.Bind<ShowDeckEditorForPlayerDeckSignal>().ToSingleton();
			injectionBinder.Bind<ShowDeckEditorForActiveDeckSignal>().ToSingleton();
			injectionBinder.Bind<ShowDeckRecipeInfoScreenSignal>().ToSingleton();
			// One shared model lets the initialize and commit commands and the challenge mediator
			// work on the same selection.
			injectionBinder.Bind<HeroesChallengeMenuDeckSelectionModel>().ToSingleton();

			// Replaces the identity controller binding with the game-specific class, kept as a
			// single instance.
			injectionBinder.Unbind<IdentityReconciliationController>();
			injectionBinder.Bind<IdentityReconciliationController>().To<GameIdentityReconciliationController>().ToSingleton();
		}

		protected override void BindClientMediatorBindings()
		{
			CommonMediationBindings.AddCommonBindings(mediationBinder);
			// Clears any earlier mediator mapping for ToasterView before mapping
			// HeroesToasterMediator.
			mediationBinder.Unbind<IxlaRia.ToasterView>();
			mediationBinder.Bind<IxlaRia.ToasterView>().To<HeroesToasterMediator>();
			mediationBinder.Bind<HeroesFriendEntryView>().To<HeroesFriendEntryMediator>();
			mediationBinder.Bind<HeroesRemoveFriendView>().To<HeroesRemoveFriendMediator>();
			mediationBinder.Bind<HeroesChallengeMenuView>().To<HeroesChallengeMenuMediator>();
			// The deck selector screen that the challenge menu loads is mediated by the
			// social-layer variant here.
			mediationBinder.Bind<FancyDeckSelectorScreenView>().To<BravoNor.DeckSelector.SocialLayerFancyDeckSelectorScreenViewMediator>();
			mediationBinder.Bind<HeroesFriendsMenuControllerView>().To<HeroesFriendsMenuControllerMediator>();
			mediationBinder.Bind<HeroesFriendInvitationEntryView>().To<HeroesFriendInvitationEntryMediator>();
			mediationBinder.Bind<HeroesAddFriendView>().To<HeroesAddFriendMediator>();
			mediationBinder.Bind<HeroesNameEntryView>().To<HeroesNameEntryMediator>();
			mediationBinder.Bind<HeroesChatView>().To<HeroesChatMediator>();
			mediationBinder.Bind<ConfirmMinimizeAppView>().To<ConfirmMinimizeAppMediator>();
			mediationBinder.Bind<HeroesEALoginView>().To<HeroesEALoginMediator>();
			mediationBinder.Bind<HeroesEALoginLegalTextView>().To<HeroesEALoginLegalTextViewMediator>();
			mediationBinder.Bind<FancyDeckSelectionPanelView>().To<FancyDeckSelectionPanelViewMediator>();
		}

		protected override void BindClientCommandBindings()
		{
			// Dispatching either signal runs its bound command, with the command's injected
			// properties resolved from this context.
			commandBinder.Bind<InitializeChallengeMenuDeckSelectionModelFromGlobalStateSignal>().To<InitializeChallengeMenuDeckSelectionModelFromGlobalStateCommand>();
			commandBinder.Bind<CommitChallengeMenuDeckSelectionSignal>().To<CommitChallengeMenuDeckSelectionCommand>();
		}
	}
}
