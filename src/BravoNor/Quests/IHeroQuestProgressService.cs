using System.Collections.Generic;

namespace BravoNor.Quests
{
    public interface IHeroQuestProgressService
    {
        /// <summary>
        /// Loads the progress for all the hero quests from disk,
        /// or calculates the progress if it doesn't exist.
        /// 
        /// This will be slow if it has to recalculate the quest progress!
        /// </summary>
        List<HeroQuestChainProgress> LoadHeroQuestProgresses();
        
        /// <summary>
        /// Loads the progress for the hero quests from disk,
        /// or calculates the progress if it doesn't exist.
        /// This also saves out the new hero quests.
        /// 
        /// This will be slow if it has to calculate the quest progress,
        /// but the save is important to grandfather existing account progression.
        /// </summary>
        HeroQuestChainProgress GetProgressForHero(string heroId);
    }
}
