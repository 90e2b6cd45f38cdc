/*
 * Asks the Origin client whether the user has online access, and keeps the command retained until
 * the answer arrives. With access it just releases. Without access it dispatches the banned error.
 * The dialog's dismiss callback then fails and releases the command and, outside the editor, quits
 * the application.
 */
using UnityEngine;
using BravoNor.AgeGate;
using BravoNor.Common;
using BravoNor.Multiplayer;

namespace BravoNor.Origin
{
    public class CheckForOnlineEntitlementCommand : OriginCommandBase
    {
        public CheckForOnlineEntitlementCommand()
        {
        }

        protected override void OnExecute()
        {
            Retain();
            ExecuteQuery();
        }

        void ExecuteQuery()
        {

            Client.QueryOnlineAccess(hasAccess =>
            {
                if (hasAccess)
                {
                    Release();
                }
                else
                {
                    DispatchError();
                }
            });
        }

        void DispatchError()
        {
            OriginError.Dispatch("ORIGIN_ERROR_BANNED", () =>
            {
                Fail();
                Release();
                // In the editor the callback stops after Fail and Release, so the play session
                // keeps running.
                if (UnityEngine.Application.isEditor)
                {
                    // Do nothing, do not quit the game.
                }
                else
                {
                    UnityEngine.Application.Quit();
                }
            });
        }
    }
}
