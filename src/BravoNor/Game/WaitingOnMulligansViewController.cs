/*
 * Shows and hides a label message keyed WAITING_ON_MULLIGANS, narrated by IceWizard and created
 * through the injected factory. IsShowing turns repeated Show or Hide calls into no-ops, so each
 * shown view is hidden at most once. Hiding is asynchronous: the view's game object is destroyed
 * only when its complete signal fires after Hide.
 */
using System;
using BravoNor.Core.Data;
using BravoNor.Game;

namespace BravoNor.Game
{
	public class WaitingOnMulligansViewController
	{
		private const string MESSAGE_TEXT_KEY = "WAITING_ON_MULLIGANS";
		private const float MESSAGE_POSITION_Y = 1.5f;

		private bool IsShowing;
		private FTUEMessageView MessageView;

		[Inject]
		public FTUEMessageViewFactory ViewFactory { private get; set; }

		[Inject]
		public ObjectLifecycleManager DestroyerOfObjects { private get; set; }

		public WaitingOnMulligansViewController() 
		{
		}

		public void Show()
		{
			if (!IsShowing)
			{
				IsShowing = true;
				ShowMessageView();
			}
		}

		public void Hide()
		{
			if (IsShowing)
			{
				IsShowing = false;
				HideMessageView();
			}
		}

		private void HideMessageView()
		{
			// The listener is attached before Hide so that a completion dispatched during Hide is
			// still caught.
			MessageView.GetCompleteSignal().AddListener(HandleMessageViewHidden);
			MessageView.Hide();
		}

		private void ShowMessageView()
		{
			GameEventDismissConfig config = new GameEventDismissConfig()
			{
				Type = GameEventDismissType.DismissViaGameState
			};
			MessageView = ViewFactory.CreateView(MessageViewType.Label, MESSAGE_TEXT_KEY, config);
			MessageView.SetNarrator(MessageNarrator.IceWizard);
			MessageView.SetPosition(0, MESSAGE_POSITION_Y);
			MessageView.Show(2f);
		}

		private void HandleMessageViewHidden()
		{
			MessageView.GetCompleteSignal().RemoveListener(HandleMessageViewHidden);
			DestroyerOfObjects.Destroy(MessageView.GetGameObject());
		}
	}
}
