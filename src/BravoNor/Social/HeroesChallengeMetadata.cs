/*
 * Serializable challenge metadata carrying a faction as a one-letter code plus a format version,
 * together with the constants for both.
 */
using BravoNor.Engine;
using System;
using UnityEngine;

namespace BravoNor.Social
{
	[Serializable]
	public class HeroesChallengeMetadata
	{
		public string FactionString;
		public int MetadataVersion = HeroesChallengeMetadataConstants.CURRENT_VERSION;

		public HeroesChallengeMetadata()
		{
		}

		public void SetFaction(FactionType faction)
		{
			FactionString = faction == FactionType.Plants ? HeroesChallengeMetadataConstants.PLANT_FACTION_STRING : HeroesChallengeMetadataConstants.ZOMBIE_FACTION_STRING;
		}

		/// <summary>
		/// Any string other than the plant code, including null or empty from a bad payload, reads
		/// as Zombies.
		/// </summary>
		public FactionType GetFaction()
		{
			return FactionString == HeroesChallengeMetadataConstants.PLANT_FACTION_STRING ? FactionType.Plants : FactionType.Zombies;
		}
	}

	public abstract class HeroesChallengeMetadataConstants
	{
		public const string PLANT_FACTION_STRING = "P";
		public const string ZOMBIE_FACTION_STRING = "Z";

		public const int CURRENT_VERSION = 1;
	}
}
