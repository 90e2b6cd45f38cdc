using System;
using BravoNor.Engine;

namespace BravoNor.Core.Utilities
{
	/// <summary>
	/// Attaches a success and a failure handler to a service for one answer; both handlers are
	/// removed from the service on whichever answer comes first.
	/// </summary>
	public class ServiceSubscription
	{
		private Service Service;
		private Action OnSuccess;
		private Action<ServiceFailure> OnFailure;

		public void Subscribe(Service service, Action onSuccess, Action<ServiceFailure> onFailure)
		{
			Service = service;
			OnSuccess = onSuccess;
			OnFailure = onFailure;
			Service.OnSuccess += HandleSuccess;
			Service.OnFailure += HandleFailure;
		}

		private void HandleSuccess()
		{
			Unsubscribe();
			if (OnSuccess != null)
			{
				OnSuccess();
			}
		}

		private void HandleFailure(ServiceFailure failure)
		{
			Unsubscribe();
			if (OnFailure != null)
			{
				OnFailure(failure);
			}
		}

		private void Unsubscribe()
		{
			Service.OnSuccess -= HandleSuccess;
			Service.OnFailure -= HandleFailure;
		}
	}
}
