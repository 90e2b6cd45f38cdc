using System;
using System.Collections.Generic;
using BravoNor.Multiplayer.Identity;

namespace BravoNor.Identity
{
	/// <summary>
	/// Runs an action at once when the platform identity service is ready, else when the status
	/// broadcaster next reports it ready. Waiting actions run in the order they came.
	/// </summary>
	public class NexusReadyChecker : ValidAuthTokenChecker
	{
		[Inject]
		public NimbleNexus NimbleNexus { private get; set; }

		[Inject]
		public NimbleNexusStatusUpdatedSignal StatusUpdatedSignal { private get; set; }

		private readonly List<Action> WaitingActions = new List<Action>();

		public void InvokeWhenReady(Action action)
		{
			if (NimbleNexus.GetStatusInfo().status == NimbleBridge_NexusService.StatusInfo.Status.READY)
			{
				action();
				return;
			}

			if (WaitingActions.Count == 0)
			{
				StatusUpdatedSignal.AddListener(HandleStatusUpdated);
			}
			WaitingActions.Add(action);
		}

		private void HandleStatusUpdated(NimbleBridge_NexusService.StatusInfo statusInfo)
		{
			if (statusInfo.status != NimbleBridge_NexusService.StatusInfo.Status.READY)
			{
				return;
			}

			StatusUpdatedSignal.RemoveListener(HandleStatusUpdated);
			List<Action> actions = new List<Action>(WaitingActions);
			WaitingActions.Clear();
			foreach (Action action in actions)
			{
				action();
			}
		}
	}
}
