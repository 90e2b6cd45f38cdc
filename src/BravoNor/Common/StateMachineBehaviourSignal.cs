/*
 * Sits on animator states and forwards Unity's state enter and exit callbacks to the registered
 * listeners. With ActAsStateMachine set, a state's enter and exit are reported instead as state
 * machine enter and exit. The hash used is the Id of an AnimationParameter built from
 * StateMachineName, so listeners key them as sub-state-machine events. Listeners are held in a
 * list with no duplicates.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Common
{
  public class StateMachineBehaviourSignal : StateMachineBehaviour
  {
    /// <summary>
    /// When true, listeners get OnEnterSubState and OnExitSubState for this state instead of
    /// OnEnterState and OnExitState.
    /// </summary>
    public bool ActAsStateMachine = false;
    public string StateMachineName;

    /// <summary>
    /// Built from StateMachineName on first use and then reused, so later changes to
    /// StateMachineName are not picked up.
    /// </summary>
    private AnimationParameter ParentState;
    readonly List<StateMachineBehaviourListener> Listeners = new List<StateMachineBehaviourListener>();

    public void AddListener(StateMachineBehaviourListener listener)
    {
      if (!Listeners.Contains(listener))
      {
        Listeners.Add(listener);
      }
    }

    /// <summary>
    /// Removing a listener that is not in the list does nothing.
    /// </summary>
    public void RemoveListener(StateMachineBehaviourListener listener)
    {
      Listeners.Remove(listener);
    }

    #region StateMachineBehaviour Methods
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
      if (ActAsStateMachine)
      {
        var parameter = this.GetParentStateMachineParameter();
        // Calls its own override directly, passing the parameter Id in place of a real path hash.
        // Listeners then use that Id as their key.
        this.OnStateMachineEnter(animator, parameter.Id);
      }
      else
      {
        for (int i = 0; i < Listeners.Count; i++)
        {
          Listeners[i].OnEnterState(animator, stateInfo, layerIndex);
        }
      }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
      if (ActAsStateMachine)
      {
        var parameter = this.GetParentStateMachineParameter();
        this.OnStateMachineExit(animator, parameter.Id);
      }
      else
      {
        for (int i = 0; i < Listeners.Count; i++)
        {
          Listeners[i].OnExitState(animator, stateInfo, layerIndex);
        }
      }
    }

    /// <summary>
    /// Also reached from OnStateEnter when ActAsStateMachine is set.
    /// </summary>
    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
      for (int i = 0; i < Listeners.Count; i++)
      {
        Listeners[i].OnEnterSubState(animator, stateMachinePathHash);
      }
    }

    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
      for (int i = 0; i < Listeners.Count; i++)
      {
        Listeners[i].OnExitSubState(animator, stateMachinePathHash);
      }
    }
    #endregion

    private AnimationParameter GetParentStateMachineParameter()
    {
      if (this.ParentState == null)
      {
        this.ParentState = (AnimationParameter)this.StateMachineName;
      }
      return this.ParentState;
    }
  }
}
