/*
 * Asks Nexus to set the player's display name and reports the outcome as a NimbleCommandStatus
 * through NimbleCommandDelegate; if Nexus is not ready, it reports Fail without calling the
 * service. Error codes are checked in a fixed order: 201 maps to duplicate name, 202 or 203 to
 * wrong length, 204 to disallowed name, 1001 through 1999 to not connected, and any other code to
 * a generic Fail.
 */
using strange.extensions.injector.impl;
using IxlaRia;

namespace NimbleCommands
{
    /// <summary>
    /// Command to update the player's persona name on Nimble (assuming they don't have the same name as an
    /// existing persona
    /// </summary>
    public class NimblePersonaSetDisplayNameCommand : NimbleCommand
    {
        [Inject]
        public string DisplayName { private get; set; }

        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }

        public override void Execute()
        {
            UpdatePersonaDisplayName();
        }

        private void UpdatePersonaDisplayName()
        {
            // If we're not ready then bail
            if (!IxlaRiaWrapper.NimbleNexus.IsReady)
            {
                // Reports plain Fail here, not FailNimbleNotReady as the invitation commands do.
                NimbleCommandDelegate(NimbleCommandStatus.Fail);
                return;
            }

            IxlaRiaWrapper.NimbleNexus.SetDisplayName(DisplayName, PersonaSetDisplayNameCallback);
        }

        private void PersonaSetDisplayNameCallback(string displayName, NimbleBridge_Error response)
        {
            // Starts as Success and is overwritten only when the response is an error.
            NimbleCommandStatus status = NimbleCommandStatus.Success;
            if (!response.IsSuccess())
            {
                // The code is compared as an unsigned value; for example, code 1500 gives
                // FailNotConnected and code 205 falls through to Fail.
                uint code = (uint)response.GetCode();
                // Break out a few common errors to handle specially
                if (IsDuplicate(code))
                {
                    status = NimbleCommandStatus.FailPersonaNameDuplicate;
                }
                else if (IsWrongLength(code))
                {
                    status = NimbleCommandStatus.FailPersonaNameWrongLength;
                }
                else if (IsNameDisallowed(code))
                {
                    status = NimbleCommandStatus.FailPersonaNameNotAllowed;
                }
                else if (code >= 1001u && code <= 1999u)
                {
                    status = NimbleCommandStatus.FailNotConnected;
                }
                else
                {
                    // Generic failure
                    status = NimbleCommandStatus.Fail;
                }
            }

            NimbleCommandDelegate(status);
        }

        private bool IsDuplicate(uint code)
        {
            return code == 201u;
        }

        private bool IsWrongLength(uint code)
        {
            return code == 203u || code == 202u;
        }

        private bool IsNameDisallowed(uint code)
        {
            return code == 204u;
        }
    }
}
