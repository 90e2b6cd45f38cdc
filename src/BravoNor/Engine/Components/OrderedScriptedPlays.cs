/*
 * A component that holds an ordered list of scripted-play entity ids, a turn number and two flags.
 * A turn number of -1 means no turn is set. Pooling resets all four members. A deep copy copies
 * the scalar fields and then clears the list before filling it, so the list is replaced rather
 * than appended to.
 */
using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Engine.Components
{
	public class OrderedScriptedPlays : Component, Poolable, DeepCopyable
	{
		public readonly List<int> ScriptedPlayEntities = new List<int>();
		public int TurnNumber = -1;
		public bool ContinuePlaying = false;
		public bool PlayDuringSurprise = false;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			TurnNumber = -1;
			ScriptedPlayEntities.Clear();
			ContinuePlaying = false;
			PlayDuringSurprise = false;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			TurnNumber = ((OrderedScriptedPlays)source).TurnNumber;
			ContinuePlaying = ((OrderedScriptedPlays)source).ContinuePlaying;
			PlayDuringSurprise = ((OrderedScriptedPlays)source).PlayDuringSurprise;

			ScriptedPlayEntities.Clear();
			ScriptedPlayEntities.AddRange(((OrderedScriptedPlays)source).ScriptedPlayEntities);
		}
	}
}
