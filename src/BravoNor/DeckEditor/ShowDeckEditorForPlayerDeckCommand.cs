/*
 * Opens the deck editor on one existing deck. The string id carried by
 * ShowDeckEditorForPlayerDeckSignal is looked up, and an unknown id throws MissingDeckException.
 * Otherwise a DeckEditorConfig with DeckEditorController as the controller type, the deck id and
 * that deck's hero id is dispatched, with true as the second argument.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using BravoNor.Application;
using BravoNor.Decks;
using BravoNor.Game;

namespace BravoNor.DeckEditor
{
	public class ShowDeckEditorForPlayerDeckSignal : Signal<string>{}

	public class ShowDeckEditorForPlayerDeckCommand : HeroesCommand
	{
		[Inject]
		public string DeckId {private get;set;}

		[Inject]
		public ShowDeckEditorSignal ShowDeckEditorSignal {private get;set;}

		[Inject]
		public PlayerDeckProvider PlayerDeckProvider {private get;set;}
		
		public override void Execute()
		{
			var deck = PlayerDeckProvider.FindDeckById(DeckId);

			if (deck == null)
			{
				throw new MissingDeckException(DeckId);
			}
			
			DeckEditorConfig editorConfig = new DeckEditorConfig()
			{
				DeckEditorControllerType = typeof(DeckEditorController),
				DeckId = DeckId,
				HeroId = deck.HeroId
			};

			ShowDeckEditorSignal.Dispatch(editorConfig, true);
		}
	}
}
