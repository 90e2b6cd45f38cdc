/*
 * Swaps child prefab instances by key through a Stop, spawn, Start and Run cycle. A key arrives
 * through Change, through Default at Start, or through an action whose name matches a state, and
 * Update advances the steps. Each step is announced to every active CarrotPrefabStepHandler in
 * this hierarchy. Handlers that answer Blocking hold the machine on that step until each one
 * reports done. The old instance is destroyed only after the Stop step clears, so stop handlers
 * run on it first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Maps a state key to the prefab spawned for it; a null Prefab makes the state valid with nothing
/// spawned.
/// </summary>
[Serializable]
public class PrefabState
{
    public string Key;
    public GameObject Prefab;
}

[AddComponentMenu("Carrot/Prefab State Machine/Prefab State Machine")]
public class CarrotPrefabStateMachine : MonoBehaviour, ICarrotActionHandler
{
    protected PrefabStateMachineStep Step;
    public string Default;
    public bool GlobalActionHandler = false;
    /// <summary>
    /// CurrentKey is the state shown and NextKey the requested one; a Run step where the two differ
    /// triggers the stop.
    /// </summary>
    protected string CurrentKey = null;
    protected string NextKey = null;
    private GameObject SpawnedInstance = null;
    public List<PrefabState> States;

    /// <summary>
    /// Number of handlers that answered Blocking to the latest step and haven't reported done yet.
    /// </summary>
    private int blockingStepHandlerCount = 0;

    /// <summary>
    /// Asking for the current key while not stopping cancels any pending change. Asking again for the pending
    /// key does nothing.
    /// </summary>
    public void Change(string key)
    {
        UnityEngine.Debug.Log("Changing State " + key);

        if (CurrentKey == key)
        {
            if (Step != PrefabStateMachineStep.Stop)
            {
                NextKey = key;
            }
        }
        else if (NextKey != key)
        {
            NextKey = key;
            Update();
        }
    }

    public void Awake()
    {
        if (GlobalActionHandler && SingletonMonoBehaviour<CarrotGlobalActionManager>.Exists)
        {
            SingletonMonoBehaviour<CarrotGlobalActionManager>.Instance.Subscribe(gameObject);
        }
    }

    public void OnDestroy()
    {
        if (GlobalActionHandler && SingletonMonoBehaviour<CarrotGlobalActionManager>.Exists)
        {
            SingletonMonoBehaviour<CarrotGlobalActionManager>.Instance.Unsubscribe(gameObject);
        }
    }

    public void Start()
    {
        if (!string.IsNullOrEmpty(Default))
        {
            Change(Default);
        }
    }

    /// <summary>
    /// Steps run one after another in a single call until a step waits on blockers, or spawning
    /// leaves the step at Stop. Example: Stop with no blockers goes to spawn, then Start, then Run
    /// in one pass.
    /// </summary>
    public void Update()
    {
        bool ready;
        do
        {
            // conditional step completion
            ready = false;

            switch (Step)
            {
                case PrefabStateMachineStep.Start:
                    // Blockers from Start keep the step waiting; Unity's per-frame Update call
                    // rechecks the count.
                    if (blockingStepHandlerCount == 0)
                    {
                        DoRun();
                        ready = true;
                    }
                    break;
                case PrefabStateMachineStep.Run:
                    if (NextKey != CurrentKey)
                    {
                        DoStop();
                        ready = true;
                    }
                    break;
                case PrefabStateMachineStep.Stop:
                    if (blockingStepHandlerCount == 0)
                    {
                        DoSpawnNext();
                        // Spawning leaves the step at Stop when the key has no state or
                        // instantiation fails, which ends the loop; the next Update tries again.
                        ready = Step != PrefabStateMachineStep.Stop;
                    }
                    break;
            }
        } while (ready);
    }

    protected void DoStop()
    {
        Step = PrefabStateMachineStep.Stop;

        ActivateStep(Step);
    }

    protected void DoStart()
    {
        Step = PrefabStateMachineStep.Start;

        ActivateStep(Step);
    }

    protected void DoRun()
    {
        Step = PrefabStateMachineStep.Run;

        ActivateStep(Step);
    }

    protected void DoSpawnNext()
    {
        // Destroy our current instance
        if (SpawnedInstance != null)
        {
            // Step handlers on this instance have already seen the Stop step before it is removed
            // here.
            Destroy(SpawnedInstance);
            SpawnedInstance = null;
        }

        // Find the next instance, if we can't find it, don't start a spawn. Start a run instead...
        PrefabState newState = Find(NextKey);
        if (newState != null)
        {
            // With no prefab, the machine goes straight to Run without a Start step and without
            // announcing Run to the handlers.
            if (newState.Prefab == null)
            {
                CurrentKey = NextKey;
                Step = PrefabStateMachineStep.Run;
            }
            else if (SpawnedInstance = Instantiate(newState.Prefab))
            {
                CurrentKey = NextKey;
                // Parented before DoStart so ActivateStep finds the instance's handlers; false
                // keeps the prefab's local position, rotation and scale.
                SpawnedInstance.transform.SetParent(gameObject.transform, false);
                DoStart();
            }
        }
    }

    protected PrefabState Find(string Key)
    {
        foreach (PrefabState state in States)
        {
            if (state.Key == Key)
            {
                return state;
            }
        }

        return null;
    }

    public CarrotActionResult HandleAction(CarrotAction carrotAction, UnityEngine.GameObject sender)
    {
        PrefabState state = Find(carrotAction.Action);
        if (state == null)
        {
            return CarrotActionResult.Unhandled;
        }

        // Only records the request, with no Update call, so the change starts on this object's
        // next Update. Returning Handled_Done rather than Handled_Stop lets the action keep
        // travelling to further handlers.
        NextKey = carrotAction.Action;
        return CarrotActionResult.Handled_Done;
    }

    private void ActivateStep(PrefabStateMachineStep step)
    {
        CarrotPrefabStepHandler[] handlers = gameObject.GetComponentsInChildren<CarrotPrefabStepHandler>(false);
        // Reset for each step, so any count still outstanding from the previous step is discarded.
        blockingStepHandlerCount = 0;
        foreach (CarrotPrefabStepHandler handler in handlers)
        {
            PrefabStepHandlerResponse response = handler.HandlePrefabStep(step);
            if (response == PrefabStepHandlerResponse.Blocking)
            {
                ++blockingStepHandlerCount;
                handler.Event_StepDone += OnStepHandlerDone;
            }
        }
    }

    private void OnStepHandlerDone(CarrotPrefabStepHandler handler)
    {
        // Each handler is unsubscribed as it reports, so it counts only once; the check keeps the
        // count from going below zero.
        if (blockingStepHandlerCount > 0)
        {
            --blockingStepHandlerCount;

            handler.Event_StepDone -= OnStepHandlerDone;
        }
    }
}
