using strange.extensions.command.impl;

namespace IxlaRia
{
	/// <summary>
	/// Reports a conflict back to the conflict resolver. This must occur somewhere before the conflict manager
	/// will attempt to resolve the conflict.
	/// </summary>
	public class IdentityPersonaReportConflictCommand : Command
	{
		[Inject] public PersonaConflictResolverWrapper Wrapper { get; set; }
		[Inject] public IdentityConflictResolver ConflictResolver { private get; set; }

		public override void Execute()
		{
			// The resolver keeps this wrapper as the current conflict; HandleConflict does nothing
			// until it has been reported.
			ConflictResolver.ReportConflict(Wrapper);
		}
	}
}
