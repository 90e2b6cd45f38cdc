/*
 * Fallback handler that passes an action to every ICarrotActionHandler on each subscribed
 * GameObject. CarrotAction.Send calls it when the parent chain didn't stop the action.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// gloal handler for all CarrotActions that are not handled by node-specific handlers.
/// </summary>
[AddComponentMenu("Carrot/Global Action Manager")]
public class CarrotGlobalActionManager : SingletonMonoBehaviour<CarrotGlobalActionManager>, ICarrotActionHandler
{
    [SerializeField]
    public List<GameObject> GlobalActionListeners;


    /// <summary>
    /// Only Handled_Stop ends the loop early. Otherwise the last handler's result is returned, so a
    /// later Unhandled overwrites an earlier Handled_Done. Null listeners are skipped.
    /// </summary>
    public CarrotActionResult HandleAction(CarrotAction action, GameObject sender)
    {
        CarrotActionResult result = CarrotActionResult.Unhandled;

        foreach (GameObject listener in GlobalActionListeners)
        {
            if (listener != null)
            {
                ICarrotActionHandler[] handlers = listener.GetComponents<ICarrotActionHandler>();
                foreach (ICarrotActionHandler handler in handlers)
                {
                    result = handler.HandleAction(action, sender);
                    if (result == CarrotActionResult.Handled_Stop)
                    {
                        return result;
                    }
                }
            }
        }
        return result;
    }


    /// <summary>
    /// Duplicates are allowed; Unsubscribe removes one entry per call.
    /// </summary>
    public void Subscribe(GameObject listener)
    {
        GlobalActionListeners.Add(listener);
    }

    public void Unsubscribe(GameObject listener)
    {
        GlobalActionListeners.Remove(listener);
    }
}
