/*
 * Sends actions to run on the main thread, and has an Initialize step.
 */
using System;

namespace BravoNor.Engine.Utilities
{
    public interface IActionRouter
    {
        void RouteActionToMainThread(Action mainThreadAction);

        void Initialize();
    }
}
