using System.Collections.Generic;
using IxlaRia;

/// <summary>
/// A pass-through to the platform identity component, which is fetched once in the constructor.
/// </summary>
public class NimbleNexusWrapper : BravoNor.Identity.NimbleNexus
{
	public void RequestPersonaForPersonaIds(HashSet<string> personaIds, NimbleBridge_NexusService.PersonasCallback callback)
	{
		WrappedNexusService.RequestPersonaForPersonaIds(personaIds, callback);
	}

	private readonly NimbleBridge_NexusService WrappedNexusService;

	public NimbleNexusWrapper()
	{
		WrappedNexusService = NimbleBridge_NexusService.GetComponent();
	}

	//This method initializes the service and logs the player in to Nexus based on the
	//device id and provided secret key.
	public NimbleBridge_Error Initialize(string anonymousSecretKey, NimbleBridge_NexusService.PersonaConflictCallback callback)
	{
		return WrappedNexusService.Initialize(anonymousSecretKey, callback);
	}

	//Use this to request a persona from Nexus for the current user.
	public void RequestPersona(NimbleBridge_NexusService.PersonaCallback callback)
	{
		WrappedNexusService.RequestPersona(callback);
	}


	/// <summary>
	/// Reads only the State property, which callers set themselves. It is not queried from the
	/// wrapped service.
	/// </summary>
	public bool IsReady
	{
		get { return NimbleBridge_NexusService.StatusInfo.Status.READY == State; }
	}

	//Use this to request personas from Nexus for a selection of friends
	public void RequestPersonaForFriends(string authenticatorType, HashSet<string> friendIds, NimbleBridge_NexusService.PersonasCallback callback)
	{
		WrappedNexusService.RequestPersonaForFriends(authenticatorType, friendIds, callback);
	}

	//Retrieve the player persona for the signed in user.
	public NimbleBridge_NexusPersona GetPersona()
	{
		return WrappedNexusService.GetPersona();
	}

	//Get display name for the currently signed in player
	public string GetDisplayName()
	{
		return WrappedNexusService.GetDisplayName();
	}

	//Set display name for the currently signed in player
	public void SetDisplayName(string displayName, NimbleBridge_NexusService.DisplayNameCallback callback)
	{
		WrappedNexusService.SetDisplayName(displayName, callback);
	}

	//Search personas by display name
	public void GetPersonaForDisplayName(string displayName, NimbleBridge_NexusService.PersonaListCallback callback)
	{
		// Looks up players by display name; the result list reaches the callback.
		WrappedNexusService.RequestPersonaForDisplayName(displayName, callback);
	}

	public NimbleBridge_NexusService.StatusInfo GetStatusInfo()
	{
		return WrappedNexusService.GetStatusInfo();
	}

	public bool IsError(NimbleBridge_Error error)
	{
		return error != null && !error.IsNull();
	}

	//Returns the player's access token - only valid when logged in.
	public string GetAccessToken()
	{
		return WrappedNexusService.GetAccessToken();
	}

	//Add a listener so that you can be updated when the Nexus Service status changes
	public NimbleBridge_NexusService.StatusUpdateListener AddStatusUpdateListener(NimbleBridge_NexusService.StatusUpdateCallback callback)
	{
		return WrappedNexusService.AddStatusUpdateListener(callback);
	}

	/// <summary>
	/// Returns the wrapped service's set directly.
	/// </summary>
	public HashSet<string> GetLoggedInAuthenticators()
	{
		return WrappedNexusService.GetLoggedInAuthenticators();
	}

	public void RemoveStatusUpdateListener(NimbleBridge_NexusService.StatusUpdateListener listener)
	{
		WrappedNexusService.RemoveStatusUpdateListener(listener);
	}

	/// <summary>
	/// This value is not updated by this class. Whoever receives the status updates must set it, or
	/// IsReady stays false.
	/// </summary>
	public NimbleBridge_NexusService.StatusInfo.Status State { get; set; }
}
