/*
 * Wraps a delegate as a Cancelable: Cancel runs the delegate each time it is called, and
 * IsRetrying is always false.
 */
using BravoNor.Multiplayer.Networking;
using System;

namespace BravoNor.Matchmaking
{
	public class ActionCancellable : Cancelable
	{
		private readonly Action Action;

		public ActionCancellable(Action action)
		{
			Action = action;
		}

		#region Cancelable implementation

		public void Cancel()
		{
			Action.Invoke();
		}

		public bool IsRetrying
		{
			get { return false; }
		}

		#endregion Cancelable implementation
	}
}
