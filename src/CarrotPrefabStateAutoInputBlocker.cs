/*
 * Shows an input blocker prefab as a child during the Start and Stop steps of the prefab state
 * machine and removes it otherwise, always answering Handled so no step waits on it.
 */
using UnityEngine;

[AddComponentMenu("Carrot/Prefab State Machine/Prefab State Auto Input Blocker")]
public class CarrotPrefabStateAutoInputBlocker : CarrotPrefabStepHandler
{
    public GameObject InputBlockerPrefab;
    bool BlockingDueToPrefabStep;

    private GameObject SpawnedBlocker;

    /// <summary>
    /// The blocker is present during the Start and Stop transitions and removed in every other
    /// step.
    /// </summary>
    public override PrefabStepHandlerResponse HandlePrefabStep(PrefabStateMachineStep state)
    {
        if (state == PrefabStateMachineStep.Start || state == PrefabStateMachineStep.Stop)
        {
            SetBlockOnPrefabStep(true);
        }
        else
        {
            SetBlockOnPrefabStep(false);
        }

        return PrefabStepHandlerResponse.Handled;
    }

    private void SetBlockOnPrefabStep(bool blocking)
    {
        BlockingDueToPrefabStep = blocking;

        UpdateBlockingStatus();
    }

    private void UpdateBlockingStatus()
    {
        if (BlockingDueToPrefabStep)
        {
            Block();
        }
        else
        {
            Unblock();
        }
    }

    /// <summary>
    /// Spawns a blocker unless one is already present.
    /// </summary>
    private void Block()
    {
        if (InputBlockerPrefab != null && SpawnedBlocker == null)
        {
            // The assignment doubles as Unity's null check, so parenting is skipped if Instantiate
            // yields nothing.
            if (SpawnedBlocker = Instantiate(InputBlockerPrefab))
            {
                // Passing false keeps the prefab's local transform rather than its world position.
                SpawnedBlocker.transform.SetParent(gameObject.transform, false);
            }
        }
    }

    private void Unblock()
    {
        if (SpawnedBlocker != null)
        {
            Destroy(SpawnedBlocker);
            // Cleared at once because Destroy takes effect at frame end; a Block later this frame
            // would otherwise find the old blocker and spawn none.
            SpawnedBlocker = null;
        }

    }
}
