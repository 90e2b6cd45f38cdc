/*
 * Unity asset holding a list of difficulty configs and two replacement cards. Converting it,
 * directly or as JSON, writes the plant and zombie replacement guids into every config entry in
 * place, then returns the same list object rather than a copy.
 */
using BravoNor.Common;
using BravoNor.Core.Services;
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

namespace BravoNor.Game
{
	public class DynamicDifficultyAsset : ScriptableObject, JsonEnabledAssetProcessor, DynamicDifficultyDataConverter
	{
		public CardEntry ZombieReplacementCard;
		public CardEntry PlantReplacementCard;
		public List<DynamicDifficultyConfig> Data;

		public List<DynamicDifficultyConfig> ToDynamicDifficultyConfig()
		{
			foreach(var data in Data)
			{
				data.PlantReplacementGuid = PlantReplacementCard.CardGuid;
				data.ZombieReplacementGuid = ZombieReplacementCard.CardGuid;
			}

			return Data;
		}

		/// <summary>
		/// Adds each entry's guid once per copy: an entry with NumCopies 3 adds its guid three
		/// times, and NumCopies 0 adds nothing.
		/// </summary>
		private void AddCardsToList(IEnumerable<CardEntry> cardEntries, ICollection<int> cardIdList)
		{
			foreach (CardEntry cardEntry in cardEntries)
			{
				for (var i = 0; i < cardEntry.NumCopies; ++i)
				{
					cardIdList.Add(cardEntry.CardGuid);
				}
			}
		}

		public object ToJsonObject()
		{
			return ToDynamicDifficultyConfig();
		}
	}
}
