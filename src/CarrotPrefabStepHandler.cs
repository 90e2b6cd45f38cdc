using UnityEngine;

/// <summary>
/// Carrot Prefab StepHandler.
/// </summary>
public abstract class CarrotPrefabStepHandler : MonoBehaviour
{
	public delegate void StepDoneHandler( CarrotPrefabStepHandler handler );
	public event StepDoneHandler Event_StepDone;

	// Method to be implemented by any handler to perform work
	abstract public PrefabStepHandlerResponse HandlePrefabStep( PrefabStateMachineStep step );

	/// <summary>
	/// Raises the event at most once per subscription; the handler list is cleared after firing, so
	/// listeners must resubscribe to hear a later step.
	/// </summary>
	protected virtual void StepDone()
	{
		if( Event_StepDone != null )
		{
			Event_StepDone( this );
			// Clearing after the call means a listener added during the callback is dropped as
			// well.
			Event_StepDone = null;
		}
	}
}
