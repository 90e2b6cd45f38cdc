/*
 * Boolean setting keys: one arena lock flag and five narrative flags whose key strings all start
 * with TurnOffNarratives_, followed by the section name.
 */
namespace BravoNor.Common
{
	public static class GatsBoolValue
	{
		public const string IS_ARENA_LOCKED = "IsArenaLocked";
		public const string IS_NARRATIVE_PROLOGUE_DISABLED = "TurnOffNarratives_Prologue";
		public const string IS_NARRATIVE_ZOMBIEHQ_DISABLED = "TurnOffNarratives_ZombieHQ";
		public const string IS_NARRATIVE_PLANTHQ_DISABLED = "TurnOffNarratives_PlantHQ";
		public const string IS_NARRATIVE_HEROINTRO_DISABLED = "TurnOffNarratives_HeroIntro";
		public const string IS_NARRATIVE_PROGRESSION_DISABLED = "TurnOffNarratives_Progression";
	}
}
