/*
 * Steps of a prefab state machine, and the three answers a step handler can give.
 */
using UnityEngine;


    public enum PrefabStateMachineStep
    {
        Start,
        Run,
        Stop
    }

    public enum PrefabStepHandlerResponse: int
    {   
        Unhandled,
        Handled,
        Blocking
    }
