/*
 * On its configured step, sends every CarrotAction in the list from this GameObject in order and
 * reports Handled, so it never blocks the state machine.
 */
using UnityEngine;

[AddComponentMenu("Carrot/Prefab State Machine/Prefab State Action Script")]
public class CarrotPrefabStateActionScript : CarrotPrefabSingleStepHandler
{
    public CarrotAction[] ActionScript;

    public override PrefabStepHandlerResponse Activate()
    {
        foreach (var script in ActionScript)
        {
            script.Send(this.gameObject);
        }

        return PrefabStepHandlerResponse.Handled;
    }
}
