/*
 * Tracks one batch of card view loads. It counts the loads still outstanding, collects views by
 * index, and calls the callback with a copy of the collected views when the count reaches zero.
 * Cancel stops every pending load and clears both maps.
 */
using System;
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Game;

namespace BravoNor.HeroSelect
{
	public class HeroRewardChoiceScreenCardViewFactoryRequest
	{
		private readonly Dictionary<int, CardView> CardViews;

		private readonly Action<Dictionary<int, CardView>> OnFinished;

		private readonly Dictionary<int, ResourceLoadRequest> ActiveRequests;

		private int OutstandingLoadRequests;

		public HeroRewardChoiceScreenCardViewFactoryRequest(int count, Action<Dictionary<int, CardView>> onFinished)
		{
			OnFinished = onFinished;
			CardViews = new Dictionary<int, CardView>(count);
			ActiveRequests = new Dictionary<int, ResourceLoadRequest>();
			OutstandingLoadRequests = count;
		}

		public void AddActiveRequest(int requestIndex, ResourceLoadRequest request)
		{
			ActiveRequests.Add(requestIndex, request);
		}

		public void Cancel()
		{
			foreach (ResourceLoadRequest value in ActiveRequests.Values)
			{
				value.Cancel();
			}
			Clear();
		}

		public void OnCardViewAvailable(int requestIndex, CardView cardView)
		{
			// The indexer assigns rather than adds. A repeated index therefore overwrites the
			// earlier view but still decrements the outstanding count.
			CardViews[requestIndex] = cardView;
			if (ActiveRequests.ContainsKey(requestIndex))
			{
				ActiveRequests.Remove(requestIndex);
			}
			OnRequestComplete();
		}

		public void OnRequestComplete()
		{
			OutstandingLoadRequests--;
			if (OutstandingLoadRequests == 0)
			{
				// A copy is passed so that a later Clear on this request does not empty the
				// dictionary the callback received.
				OnFinished(new Dictionary<int, CardView>(CardViews));
			}
		}

		private void Clear()
		{
			CardViews.Clear();
			ActiveRequests.Clear();
		}
	}
}
