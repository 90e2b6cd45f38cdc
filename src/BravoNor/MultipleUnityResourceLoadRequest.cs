/*
 * Groups child load requests under one request. Cancel marks this request as cancelled and cancels
 * each child added so far. A child added after Cancel is not cancelled by it.
 */
using System.Collections.Generic;

namespace BravoNor
{
	public class MultipleUnityResourceLoadRequest : ResourceLoadRequest
	{
		private bool Canceled;

		private readonly List<ResourceLoadRequest> ChildRequests = new List<ResourceLoadRequest>();

		public void AddRequest(ResourceLoadRequest request)
		{
			ChildRequests.Add(request);
		}

		public void Cancel()
		{
			Canceled = true;
			for (int i = 0; i < ChildRequests.Count; i++)
			{
				ResourceLoadRequest resourceLoadRequest = ChildRequests[i];
				resourceLoadRequest.Cancel();
			}
		}

		public bool IsCanceled()
		{
			return Canceled;
		}
	}
}
