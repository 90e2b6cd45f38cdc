/*
 * Identity service bridge. Initialize returns an error value that IsError can test. The other
 * members request or read the persona, status, access token and display name, look up personas by
 * display name, and list the logged-in authenticators.
 */
namespace BravoNor.Identity
{
    public partial interface NimbleNexus
    {
        NimbleBridge_Error Initialize(string anonymousSecretKey, NimbleBridge_NexusService.PersonaConflictCallback callback);
        
        void RequestPersona(NimbleBridge_NexusService.PersonaCallback callback);

        NimbleBridge_NexusPersona GetPersona();

        bool IsError (NimbleBridge_Error error);

        NimbleBridge_NexusService.StatusInfo GetStatusInfo ();

        string GetAccessToken();

        /// <summary>
        /// The returned listener is the handle to pass to RemoveStatusUpdateListener to
        /// unsubscribe.
        /// </summary>
        NimbleBridge_NexusService.StatusUpdateListener AddStatusUpdateListener (NimbleBridge_NexusService.StatusUpdateCallback callback);

        void RemoveStatusUpdateListener (NimbleBridge_NexusService.StatusUpdateListener listenerHolder);

        string GetDisplayName();

        void GetPersonaForDisplayName(string displayName, NimbleBridge_NexusService.PersonaListCallback callback);

        System.Collections.Generic.HashSet<string> GetLoggedInAuthenticators();
    }
}
