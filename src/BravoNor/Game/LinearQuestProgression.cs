/*
 * Unity asset that holds quest order data in two forms. LegacyQuests pairs a UserTag with one
 * quest id, and Quests2 holds lists of quest ids.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine.Data;
using BravoNor.Utilities;
using strange.extensions.injector.api;
using UnityEngine;
namespace BravoNor.Game
{
	public class LinearQuestProgression : ScriptableObject
	{
		public List<LinearQuestProgression.LinearQuestMapping> LegacyQuests;
		
		public List<LinearQuestProgression.LinearQuestMapping2> Quests2;
		
		public LinearQuestProgression()
		{
		}
		
		/// <summary>
		/// Serializable so Unity stores these entries inside the asset.
		/// </summary>
		[Serializable]
		public class LinearQuestMapping
		{
			public UserTag Tag;
			
			public string QuestId;
		}
		
		[Serializable]
		public class LinearQuestMapping2
		{
			public List<string> QuestIds;
		}
	}
}
