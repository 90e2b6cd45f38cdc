using System;
using BravoNor.Engine.Utilities;

namespace BravoNor.Identity
{
	/// <summary>
	/// One data type's sync as handed to its sync command: the level asked for, and OnCompletion,
	/// which the command calls once with whether the sync succeeded.
	/// </summary>
	public class SyncRequest
	{
		public SyncLevelRequired LevelRequired;

		private readonly Action<bool> Completion;

		public SyncRequest() : this(null)
		{
		}

		public SyncRequest(Action<bool> completion)
		{
			Completion = completion;
		}

		public virtual void OnCompletion(bool success)
		{
			if (Completion != null)
			{
				Completion(success);
			}
		}
	}
}
