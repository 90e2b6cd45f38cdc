using UnityEngine;

    /// <summary>
    /// Defines an interface for generic carrot actions.
    /// </summary>
    public interface ICarrotActionHandler
    {
        /// <summary>
        /// Invokes the action described by CarrotAction and returns a CarrotActionResult corresponding
        /// to the result of performing the action.
        /// </summary>
        CarrotActionResult HandleAction(CarrotAction action, GameObject sender);
    }
