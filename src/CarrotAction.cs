using System;
using UnityEngine;

[Serializable]
public class CarrotAction
{
    public string Action;
    public string Context;

    public CarrotAction(string action)
    {
        Action = action;
    }

    public CarrotAction(string action, string context)
    {
        Action = action;
        Context = context;
    }

    /// <summary>
    /// Convenience function to send a simple key/contextless action from a sender.
    /// No validation is done on the action.
    /// </summary>
    public static void SendSimpleAction(GameObject sender, string action)
    {
        CarrotAction carrotAction = new CarrotAction(action);
        carrotAction.Send(sender);
    }

    /// <summary>
    /// Convenience function to send a simple key/contextless action from a sender.
    /// No validation is done on the action.
    /// </summary>
    public static void SendSimpleAction(GameObject sender, string action, string context)
    {
        CarrotAction carrotAction = new CarrotAction(action, context);
        carrotAction.Send(sender);
    }

    /// <summary>
    /// Goes up the parent chain first, then to the global manager unless a handler stopped it.
    /// Returns the last result.
    /// </summary>
    public CarrotActionResult Send(GameObject sender)
    {
        if (SingletonMonoBehaviour<Carrot.CarrotActionLog>.Exists)
        {
            SingletonMonoBehaviour<Carrot.CarrotActionLog>.Instance.Add("Sending Action [" + Action + "]");
        }

        // The send is logged even when an empty action is rejected.
        if (string.IsNullOrEmpty(Action))
        {
            return CarrotActionResult.Unhandled;
        }

        //if this action is being handled anywhere, call handleAction. 
        //the return object can be used to indicate whether or not to continue upwards
        CarrotActionResult uiManagerResult = SendUpwards(sender);

        if (uiManagerResult != CarrotActionResult.Handled_Stop &&
            SingletonMonoBehaviour<CarrotGlobalActionManager>.Instance != null)
        {
            uiManagerResult = SingletonMonoBehaviour<CarrotGlobalActionManager>.Instance.HandleAction(this, sender);
        }

        if (uiManagerResult == CarrotActionResult.Unhandled)
        {
            if (SingletonMonoBehaviour<Carrot.CarrotActionLog>.Exists)
            {
                // Reads sender.name here, so a null sender that reaches this point would throw.
                SingletonMonoBehaviour<Carrot.CarrotActionLog>.Instance.Add("CarrotAction unhandled : [" + Action + "] from [" + sender.name + "]", Carrot.CarrotLogVerbosity.Verbose);
            }
        }

        return uiManagerResult;
    }

    private CarrotActionResult SendUpwards(GameObject sender)
    {
        CarrotActionResult result = CarrotActionResult.Unhandled;

        if (sender != null)
        {
            // Walking stops above the level where a handler returned Handled_Stop. Every handler
            // on that level still runs, and the last one's result wins.
            for (Transform parent = sender.transform.parent; parent != null && result != CarrotActionResult.Handled_Stop; parent = parent.parent)
            {
                Component[] handlers = parent.GetComponents(typeof(ICarrotActionHandler));

                foreach (ICarrotActionHandler handler in handlers)
                {
                    result = handler.HandleAction(this, sender);
                }
            }
        }

        return result;
    }
}
