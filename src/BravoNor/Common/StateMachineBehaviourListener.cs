/*
 * Registers itself with every StateMachineBehaviourSignal on an Animator and routes their enter
 * and exit callbacks to handlers that callers register per hash. The signals call the OnEnter and
 * OnExit methods, and Fire looks up a key. The key is a state's short name hash (or tag hash when
 * UseTags is set), or a state machine path hash for sub-state-machine events. Enter and exit
 * handlers are kept in separate dictionaries, and each key holds one multicast delegate. The
 * animator is taken from the same GameObject on Awake and OnEnable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Common
{
  public class StateMachineBehaviourListener : MonoBehaviour
  {
    /// <summary>
    /// Only affects state events; sub-state-machine events always key on their path hash.
    /// </summary>
    public bool UseTags = false;
    /// <summary>
    /// The animator whose signals currently hold this listener; null before any animator is set and
    /// after OnDisable.
    /// </summary>
    private Animator TargetAnimator;

    /// <summary>
    /// StateInfo is null for sub-state-machine events. LayerIndexOrPathHash holds the layer index
    /// for state events and the state machine path hash for sub-state-machine events.
    /// </summary>
    public class AnimatorEventArgs : EventArgs
    {
      public Animator Anim;
      public bool IsSubState;
      public AnimatorStateInfo? StateInfo;
      public int LayerIndexOrPathHash;
    }

    /// <summary>
    /// Keys are the hashes that GetKey produces, so handlers registered with a name hash never fire
    /// while UseTags is on.
    /// </summary>
    private readonly Dictionary<int, EventHandler<AnimatorEventArgs>> OnEnterActions = new Dictionary<int, EventHandler<AnimatorEventArgs>>();
    private readonly Dictionary<int, EventHandler<AnimatorEventArgs>> OnExitActions = new Dictionary<int, EventHandler<AnimatorEventArgs>>();

    void Awake()
    {
      Animator anim = GetComponent<Animator>();
      if (anim != null)
      {
        SetAnimator(anim);
      }
    }

    /// <summary>
    /// When Awake has already attached the same animator, SetAnimator returns early, so the
    /// listener is not registered twice.
    /// </summary>
    public void OnEnable()
    {
      Animator anim = GetComponent<Animator>();
      if (anim != null)
      {
        SetAnimator(anim);
      }
    }

    public void OnDisable()
    {
      // Only the reference is cleared, and the signals keep this listener. Re-enabling adds it
      // again without duplicates because AddListener skips listeners already present.
      TargetAnimator = null;
    }

    /// <summary>
    /// Passing the current animator does nothing. A different animator first detaches this listener
    /// from the old animator's signals. Passing null detaches from the old animator and leaves none
    /// attached.
    /// </summary>
    public void SetAnimator(Animator newAnimator)
    {
      if (TargetAnimator != null)
      {
        if (TargetAnimator == newAnimator)
        {
          return;
        }

        RemoveBehaviorListeners(TargetAnimator, this);
      }

      TargetAnimator = newAnimator;

      SetBehaviorListeners(TargetAnimator, this);
    }

    #region Register/Unregister Public Interface

    /// <summary>
    /// Registering the same handler twice under one hash makes it run twice per event, because
    /// handlers are combined as delegates.
    /// </summary>
    public void RegisterEnterAction(int nameHash, EventHandler<AnimatorEventArgs> newHandler)
    {
      Register(OnEnterActions, nameHash, newHandler);
    }

    public void UnRegisterEnterAction(int nameHash, EventHandler<AnimatorEventArgs> removedHandler)
    {
      UnRegister(OnEnterActions, nameHash, removedHandler);
    }

    public void RegisterExitAction(int nameHash, EventHandler<AnimatorEventArgs> newHandler)
    {
      Register(OnExitActions, nameHash, newHandler);
    }

    public void UnRegisterExitAction(int nameHash, EventHandler<AnimatorEventArgs> removedHandler)
    {
      UnRegister(OnExitActions, nameHash, removedHandler);
    }

    /// <summary>
    /// True while at least one handler remains, since UnRegister drops the key once its delegate
    /// becomes null.
    /// </summary>
    public bool IsExitActionRegistered(int nameHash)
    {
      return this.OnExitActions.ContainsKey(nameHash);
    }

    public bool IsEnterActionRegistered(int nameHash)
    {
      return this.OnEnterActions.ContainsKey(nameHash);
    }
    #endregion

    #region Behavior Listener Callback
    public void OnEnterState(Animator animator, AnimatorStateInfo stateInfo, int layerIndexOrPathHash)
    {
      Fire(OnEnterActions, animator, stateInfo, layerIndexOrPathHash);
    }

    public void OnExitState(Animator animator, AnimatorStateInfo stateInfo, int layerIndexOrPathHash)
    {
      Fire(OnExitActions, animator, stateInfo, layerIndexOrPathHash);
    }

    public void OnEnterSubState(Animator animator, int stateMachinePathHash)
    {
      // A null stateInfo makes GetKey use the path hash as the key.
      Fire(OnEnterActions, animator, null, stateMachinePathHash, true);
    }

    public void OnExitSubState(Animator animator, int stateMachinePathHash)
    {
      Fire(OnExitActions, animator, null, stateMachinePathHash, true);
    }
    #endregion

    #region Helper Methods
    private void Register(Dictionary<int, EventHandler<AnimatorEventArgs>> eventsToUse, int nameOrPathHash, EventHandler<AnimatorEventArgs> newHandler)
    {
      if (eventsToUse.ContainsKey(nameOrPathHash))
      {
        eventsToUse[nameOrPathHash] += newHandler;
      }
      else
      {
        eventsToUse.Add(nameOrPathHash, newHandler);
      }
    }

    private void UnRegister(Dictionary<int, EventHandler<AnimatorEventArgs>> eventsToUse, int nameOrPathHash, EventHandler<AnimatorEventArgs> removedHandler)
    {
      if (eventsToUse.ContainsKey(nameOrPathHash))
      {
        // Delegate subtraction removes the last matching entry. Removing a handler that was never
        // added leaves the delegate unchanged.
        eventsToUse[nameOrPathHash] = eventsToUse[nameOrPathHash] - removedHandler;
        // The key is removed once its last handler is gone, so the IsRegistered checks report
        // false.
        if (eventsToUse[nameOrPathHash] == null)
        {
          eventsToUse.Remove(nameOrPathHash);
        }
      }
    }

    /// <summary>
    /// Fire a StateMachine/State event to listeners
    /// </summary>
    /// <param name="eventsToUse">The dict of events to use</param>
    /// <param name="animator">The Animator that fired the event.</param>
    /// <param name="stateInfo">The current state info. Pass null to use layerIndexOrPathHash instead</param>
    /// <param name="layerIndexOrPathHash">The layer index we are firing on. Is also used as a hash to get a state machine hash</param>
    /// <param name="isSubState">Is this a sub state machine?</param>
    private void Fire(Dictionary<int, EventHandler<AnimatorEventArgs>> eventsToUse, Animator animator, AnimatorStateInfo? stateInfo, int layerIndexOrPathHash, bool isSubState = false)
    {
      // When no handler is registered for the key, the event is ignored and no args object is
      // created.
      int key = this.GetKey(stateInfo, layerIndexOrPathHash);
      EventHandler<AnimatorEventArgs> animEvent;
      if (eventsToUse.TryGetValue(key, out animEvent))
      {
        AnimatorEventArgs args = new AnimatorEventArgs
        {
          Anim = animator,
          IsSubState = isSubState,
          StateInfo = stateInfo,
          LayerIndexOrPathHash = layerIndexOrPathHash
        };

        // Handlers run synchronously, in registration order, with this listener as the sender.
        animEvent(this, args);
      }
    }

    /// <summary>
    /// Given a stateInfo and layerIndexOrPathHash, returns the correct hash representing it.
    /// If we are using tags and a stateInfo, we use tagHash. Else, use nameHash
    /// stateInfo is not null for AnimatorState. It is null for AnimatorStateMachine
    /// </summary>
    private int GetKey(AnimatorStateInfo? stateInfo, int layerIndexOrPathHash)
    {
      if (!stateInfo.HasValue)
      {
        return layerIndexOrPathHash;
      }

      // With UseTags on, every state sharing a tag fires the same handlers.
      return UseTags ? stateInfo.Value.tagHash : stateInfo.Value.shortNameHash;
    }

    private void SetBehaviorListeners(Animator anim, StateMachineBehaviourListener listener)
    {
      if (anim == null)
      {
        return;
      }

      // Animator.GetBehaviours returns the matching behaviour instances on the animator's
      // controller, so every signal on any state is covered.
      StateMachineBehaviourSignal[] behaviors = anim.GetBehaviours<StateMachineBehaviourSignal>();

      for (int i = 0; i < behaviors.Length; i++)
      {
        behaviors[i].AddListener(listener);
      }
    }

    /// <summary>
    /// Called only from SetAnimator with a non-null animator, so it has no null check.
    /// </summary>
    private void RemoveBehaviorListeners(Animator anim, StateMachineBehaviourListener listener)
    {
      StateMachineBehaviourSignal[] behaviors = anim.GetBehaviours<StateMachineBehaviourSignal>();

      for (int i = 0; i < behaviors.Length; i++)
      {
        behaviors[i].RemoveListener(listener);
      }
    }
    #endregion
  }
}
