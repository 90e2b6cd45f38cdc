/*
 * Serializable record for one quest in a hero's chain. HeroQuestProgressService matches on Id and
 * reads OverviewLocKey from the chain's first entry.
 */
using System;
using BravoNor.Common;
using BravoNor.Engine.Data;
using BravoNor.Quests;
using BravoNor.Utilities;
using UnityEngine;
namespace BravoNor.Game
{
	[Serializable]
	public class QuestChainJson
	{
		public string Id;
		
		public QuestReward Rewards;
		
		public string OverviewLocKey;
	}
}
