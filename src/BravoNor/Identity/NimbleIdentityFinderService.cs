namespace BravoNor.Identity
{
	/// <summary>
	/// The identity is the platform persona: the one already held, else one requested. The access
	/// token is the platform's.
	/// </summary>
	public class NimbleIdentityFinderService : IdentityFinderService
	{
		[Inject]
		public NimbleNexus NimbleNexus { private get; set; }

		public override void FindIdentity()
		{
			NimbleBridge_NexusPersona persona = NimbleNexus.GetPersona();
			if (!string.IsNullOrEmpty(persona.personaId))
			{
				Succeed(persona);
				return;
			}

			NimbleNexus.RequestPersona(HandlePersonaReceived);
		}

		private void HandlePersonaReceived(NimbleBridge_NexusPersona persona, NimbleBridge_Error error)
		{
			if (NimbleNexus.IsError(error) || string.IsNullOrEmpty(persona.personaId))
			{
				FailureSignal.Dispatch();
				return;
			}
			Succeed(persona);
		}

		private void Succeed(NimbleBridge_NexusPersona persona)
		{
			SuccessSignal.Dispatch(new IdentityAndToken { Id = persona.personaId, Token = GetCurrentAuthToken() });
		}

		public override string GetCurrentAuthToken()
		{
			return NimbleNexus.GetAccessToken();
		}
	}
}
