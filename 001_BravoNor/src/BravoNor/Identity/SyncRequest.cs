using System;
using BravoNor.Engine.Utilities;

namespace BravoNor.Identity
{
	/// <summary>
	/// One data type's sync as handed to its sync command: the level asked for, and the callback
	/// the command must call once, with whether the sync succeeded.
	/// </summary>
	public class SyncRequest
	{
		public SyncLevelRequired LevelRequired;

		public Action<bool> OnCompletion = delegate(bool success) { };
	}
}
