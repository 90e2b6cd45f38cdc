/*
 * Adapts a bridge persona conflict resolver to the PersonaConflictResolver interface, forwarding
 * each call unchanged.
 */
using System;

public class PersonaConflictResolverWrapper : PersonaConflictResolver
{
	private readonly NimbleBridge_NexusPersonaConflictResolver WrappedResolver;
	public PersonaConflictResolverWrapper(NimbleBridge_NexusPersonaConflictResolver resolver)
	{
		// Checked once here, so the forwarding members can rely on a resolver being present.
		if( resolver == null )
			throw new ArgumentNullException("resolver");
		WrappedResolver = resolver;
	}

	public void ResolveConflict(string activePersonaId)
	{
		WrappedResolver.ResolveConflict(activePersonaId);
	}

	public bool IsInvalid
	{
		get
		{
			return WrappedResolver.IsInvalid;
		}
	}

	public string[] GetConflictedPersonaIds()
	{
		return WrappedResolver.GetConflictedPersonaIds();
	}
}
