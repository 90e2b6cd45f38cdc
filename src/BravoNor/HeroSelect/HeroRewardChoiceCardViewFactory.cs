/*
 * Creates card views for a list of card ids asynchronously and reports them together. Each call
 * first cancels any earlier batch, then starts one CardViewFactory load per card and tracks the
 * loads in a HeroRewardChoiceScreenCardViewFactoryRequest. Each loaded view is parented under the
 * attach point and handed to that request. The request invokes the callback, with views keyed by
 * their position in the input list, once every load has reported.
 */
using System;
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Game;
using UnityEngine;

namespace BravoNor.HeroSelect
{
	public class HeroRewardChoiceCardViewFactory
	{
		private HeroRewardChoiceScreenCardViewFactoryRequest ActiveRequest;

		private GameObject InitialAttachPoint;

		private readonly CardViewConfiguration CardViewConfig = new CardViewConfiguration
		{
			Frame = true,
			InHandSprite = true
		};

		[Inject]
		public CardViewFactory CardViewFactory
		{
			private get;
			set;
		}

		public void CreateCardViews(List<int> cards, Action<Dictionary<int, CardView>> onFinished, GameObject initialAttachPoint)
		{
			CancelActiveRequest();
			InitialAttachPoint = initialAttachPoint;
			// An empty list has to be answered here, because a request created with a count of
			// zero would never reach its callback.
			if (cards.Count == 0)
			{
				onFinished(new Dictionary<int, CardView>());
				return;
			}
			ActiveRequest = new HeroRewardChoiceScreenCardViewFactoryRequest(cards.Count, onFinished);
			for (int i = 0; i < cards.Count; i++)
			{
				HeroRewardChoiceScreenCardViewConfig cardRequest = new HeroRewardChoiceScreenCardViewConfig
				{
					CardId = cards[i],
					CardIndex = i
				};
				StartRequest(cardRequest);
			}
		}

		private void StartRequest(HeroRewardChoiceScreenCardViewConfig cardRequest)
		{
			StartCardLoadRequest(cardRequest);
		}

		public void CancelActiveRequest()
		{
			if (ActiveRequest != null)
			{
				ActiveRequest.Cancel();
				ActiveRequest = null;
			}
		}

		private void StartCardLoadRequest(HeroRewardChoiceScreenCardViewConfig cardRequest)
		{
			ResourceLoadRequest request = CardViewFactory.CreateCardAsync(cardRequest.CardId, CardViewConfig, delegate(CardView cardView)
			{
				HandleCardLoadRequestComplete(cardRequest, cardView);
			});
			ActiveRequest.AddActiveRequest(cardRequest.CardIndex, request);
		}

		private void HandleCardLoadRequestComplete(HeroRewardChoiceScreenCardViewConfig cardRequest, CardView cardView)
		{
			// With worldPositionStays false, the view keeps its local position, rotation and scale
			// relative to the new parent.
			cardView.GetGameObject().transform.SetParent(InitialAttachPoint.transform, worldPositionStays: false);
			ActiveRequest.OnCardViewAvailable(cardRequest.CardIndex, cardView);
		}
	}
}
