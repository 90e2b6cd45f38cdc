/*
 * Editor-created asset listing quest ids and the achievement each one unlocks. CreateAssetMenu
 * adds it under Development in the asset creation menu.
 */
using System;
using System.Collections.Generic;
using BravoNor.Common;
using UnityEngine;
namespace BravoNor.Quests
{
	[CreateAssetMenu(fileName = "QuestAchievementMappingList", menuName = "Development/Quest Achievement Mapping List", order = 15)]
	public class QuestAchievementMappingList : ScriptableObject
	{
		public List<QuestToAchievementMapping> Mappings;
		
		public QuestAchievementMappingList()
		{
		}
	}
	
	[Serializable]
	public class QuestToAchievementMapping
	{
		public string QuestId;
		
		public Achievement Achievement;
		
		public QuestToAchievementMapping()
		{
		}
	}
}
