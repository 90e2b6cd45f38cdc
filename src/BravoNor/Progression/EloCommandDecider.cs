/*
 * Returns the MatchResultExecutable bound under PVP_ELO_KEY when the injected match type is PvP.
 * For any other match type it returns the one bound under PVE_ELO_KEY.
 */
namespace BravoNor.Progression
{
	public class EloCommandDecider
	{
		public const string PVE_NAMED_KEY = "PVE_ELO_KEY";
		public const string PVP_NAMED_KEY = "PVP_ELO_KEY";

		[Inject(PVE_NAMED_KEY)]
		public MatchResultExecutable PveEloCommand { private get; set; }

		[Inject(PVP_NAMED_KEY)]
		public MatchResultExecutable PvPEloCommand { private get; set; }

		[Inject]
		public MatchType TypeOMatch { private get; set; }

		public MatchResultExecutable Decide()
		{
			if (TypeOMatch.IsPvp())
			{
				return PvPEloCommand;
			}

			return PveEloCommand;
		}
	}
}
