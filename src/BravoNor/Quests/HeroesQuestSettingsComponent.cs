/*
 * Scene component that serves quest settings through HeroesQuestSettings. Its public fields are
 * set in the inspector and read back by plain getters, while the active local progression is
 * assigned at runtime.
 */
using BravoNor.Game;
using UnityEngine;
namespace BravoNor.Quests
{
	public class HeroesQuestSettingsComponent : MonoBehaviour, HeroesQuestSettings
	{
		public bool QuestsEnabled;
		
		public int MaxActiveQuests = 2;
		
		public int TestOverrideReminderDelay = -1;
		
		/// <summary>
		/// Private and not marked for serialization, so Unity does not save it. It stays null until
		/// SetActiveLocalQuestProgression is called.
		/// </summary>
		private LinearQuestProgression CurrentLocalQuestProgression;
		
		public HeroesQuestSettingsComponent()
		{
		}
		
		public bool IsQuestsEnabled()
		{
			return QuestsEnabled;
		}
		
		public void SetQuestsEnabled(bool isQuestsEnabled)
		{
			QuestsEnabled = isQuestsEnabled;
		}
		
		public int GetMaxActiveQuests()
		{
			return MaxActiveQuests;
		}
		
		public int GetTestOverrideReminderDelay()
		{
			return TestOverrideReminderDelay;
		}
		
		public void SetActiveLocalQuestProgression(LinearQuestProgression progressionData)
		{
			CurrentLocalQuestProgression = progressionData;
		}
		
		public LinearQuestProgression GetActiveLocalQuestProgression()
		{
			return CurrentLocalQuestProgression;
		}
	}
}
