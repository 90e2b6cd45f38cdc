/*
 * Signal that carries a PersonaConflictResolverWrapper; it adds no members.
 */
using strange.extensions.signal.impl;

namespace IxlaRia
{
	public class IdentityPersonaReportConflictSignal : Signal<PersonaConflictResolverWrapper>
	{
	}
}
