/*
 * Holds quest progress in memory. The delta holder adds a check for whether its progress contains
 * positive event progress that needs syncing.
 */
using BravoNor.Engine.Data;
using strange.extensions.context.impl;

namespace BravoNor.Quests
{
	public class QuestProgressHolderImpl : QuestProgressHolder
	{
		/// <summary>
		/// Null until ClearProgress or SetProgress is called.
		/// </summary>
		private QuestProgress Progress;

		public virtual void ClearProgress() 
		{
			// Replaces the object instead of clearing it, so code that still holds the previous
			// QuestProgress keeps the old data.
			Progress = new QuestProgress();
		}

		public virtual QuestProgress GetProgress() 
		{
			return Progress;
		}

		public void SetProgress(QuestProgress progress) 
		{
			Progress = progress;
		}
	}
	
	public class QuestProgressDeltaHolderImpl : QuestProgressHolderImpl, QuestProgressHolder, QuestProgressDeltaHolder
	{
		[Inject]
		public QuestDefinitionUtils QuestDefinitionUtils { private get; set; }
		
		/// <summary>
		/// Skips progressions without event data and feature unlock quests. For example, a feature
		/// unlock quest with progress 4 plus another quest whose events all sit at 0 returns false.
		/// </summary>
		public virtual bool NeedsSync()
		{
			var questProgress = GetProgress();
			for (var i = 0; i < questProgress.Progression.Count; i++)
			{
				var progression = questProgress.Progression[i];
				if (progression.EventProgressions == null)
				{
					continue;
				}

				if (QuestDefinitionUtils.IsFeatureUnlockQuest(progression.QuestData.Id))
				{
					continue;
				}
                
				for (var j = 0; j < progression.EventProgressions.Count; j++)
				{
					if (progression.EventProgressions[j].Progress > 0)
					{
						return true;
					}
				}
			}

			return false;
		}
	}
}
