/*
 * A one-shot check that a display name belongs to at least one persona. ValidateName stores the
 * name and callback and then asks NimbleNexus for personas with that name. The callback receives
 * the stored name only when the response has one or more personas and the error checker reports no
 * error. Null or empty names, empty results and errors end silently, apart from the warning for a
 * missing name.
 */
using UnityEngine;
using System;
using BravoNor.Identity;
using BravoNor.Engine;

namespace BravoNor.Game
{
    public class PlayerNameValidationRequest
    {
        private readonly NimbleNexus NimbleNexus;
        private readonly ChannelLogger Logger;
        private readonly NimbleErrorChecker NimbleErrorChecker;

        private string Name;
        private Action<string> OnCompleteCallback;

        public PlayerNameValidationRequest(NimbleNexus nimbleNexus,  ChannelLogger logger, NimbleErrorChecker nimbleErrorChecker)
        {
            NimbleNexus = nimbleNexus;
            NimbleErrorChecker = nimbleErrorChecker;
            Logger = logger;
        }

        public void ValidateName(string displayName, Action<string> onCompleteCallback)
        {
            Name = displayName;
            OnCompleteCallback = onCompleteCallback;

            // A null or empty name logs a warning and returns before any lookup, so the callback
            // never runs.
            if (String.IsNullOrEmpty(displayName))
            {
                Logger.LogWarning("PVP", "Opponent display name is null or empty!");
                return;
            }

            NimbleNexus.GetPersonaForDisplayName(displayName, HandleNameValidateResponse);
        }

        private void HandleNameValidateResponse(NimbleBridge_NexusPersona[] personas, NimbleBridge_Error error)
        {
            // For example, one persona with a null error calls back with Name, while zero
            // personas, or one persona with a real error, does nothing.
            bool success = personas.Length > 0 && !NimbleErrorChecker.IsError(error);

            if (success)
            {
                OnCompleteCallback(Name);
            }
        }
    }
}
