/*
 * Mediator that connects game setup signals to GameView. A board load reparents the board objects;
 * setup completion assigns player and lane data and then announces readiness. Listeners added in
 * OnRegister are removed in OnRemove, so a removed view stops reacting.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace BravoNor.Game
{
	public class GameViewMediator : Mediator
	{
		[Inject]
		public GameView GameView { private get; set; }
		[Inject]
		public BoardLoadedSignal BoardLoadedSignal { private get; set; }
		[Inject]
		public GameSetupCompleteSignal GameSetupCompleteSignal { private get; set; }
		[Inject]
		public GameReadySignal GameReadySignal { private get; set; }

		public override void OnRegister()
		{
			BoardLoadedSignal.AddListener(HandleBoardLoaded);
			GameSetupCompleteSignal.AddListener(HandleGameSetupComplete);
		}

		public override void OnRemove()
		{
			BoardLoadedSignal.RemoveListener(HandleBoardLoaded);
			GameSetupCompleteSignal.RemoveListener(HandleGameSetupComplete);
		}

		private void HandleBoardLoaded()
		{
			GameView.ReparentBoards();
		}

		private void HandleGameSetupComplete()
		{
			// Data is assigned first so GameReadySignal listeners see populated views.
			GameView.AssignViewData();
			GameReadySignal.Dispatch();
		}
	}
}
