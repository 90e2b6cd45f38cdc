/*
 * Base for inspector components that each convert their settings into a QuestEventConfig.
 */
using UnityEngine;

namespace BravoNor.Quests
{
	public abstract class QuestEventDataComponent : MonoBehaviour, QuestEventData
	{
		public abstract QuestEventConfig ToQuestEventConfig();
	}
}
