/*
 * Base for step handlers that react to one configured step by calling Activate. They report
 * Unhandled for every other step, so they never block those steps.
 */
using UnityEngine;

[AddComponentMenu("")]
public abstract class CarrotPrefabSingleStepHandler : CarrotPrefabStepHandler
{
    [SerializeField]
    private PrefabStateMachineStep StateToHandle;

    public override PrefabStepHandlerResponse HandlePrefabStep(PrefabStateMachineStep state)
    {
        if (state == StateToHandle)
        {
            return Activate();
        }

        return PrefabStepHandlerResponse.Unhandled;
    }

    public abstract PrefabStepHandlerResponse Activate();
}
