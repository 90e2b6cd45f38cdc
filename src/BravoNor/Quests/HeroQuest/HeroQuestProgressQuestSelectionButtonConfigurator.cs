/*
 * Builds the step buttons for HeroQuestProgressButtonPanel.PopulatePanel, which calls CreateButton
 * once for each step index. The button prefab is loaded on the first call and kept in ButtonPrefab
 * for later calls. Each new instance is placed under the given parent and gets its number and
 * state image through SetState, with the image chosen by GetStateSprite.
 */
using UnityEngine;

namespace BravoNor.Quests.HeroQuest
{
    /// <summary>
    /// Builds the chain's step buttons from the config's button prefab and gives each the image of
    /// its state: steps before the current quest are completed, later ones locked.
    /// </summary>
    public class HeroQuestProgressQuestSelectionButtonConfigurator
    {
        private readonly ResourceLoader Loader;
        private readonly HeroQuestInProgressConfig Config;
        private GameObject ButtonPrefab;

        public HeroQuestProgressQuestSelectionButtonConfigurator(ResourceLoader loader, HeroQuestInProgressConfig config)
        {
            Loader = loader;
            Config = config;
        }

        public HeroQuestProgressQuestSelectionButton CreateButton(Transform parent, int questIndex, HeroQuestChainProgress chainProgress)
        {
            // A failed load leaves ButtonPrefab null, so the next call tries the load again.
            ButtonPrefab = ButtonPrefab ?? Loader.LoadResource<GameObject>(Config.ButtonPrefabPath);
            if (ButtonPrefab == null)
            {
                // The panel leaves null results out of its button list.
                return null;
            }

            var instance = Object.Instantiate(ButtonPrefab);
            // Passing false keeps the prefab's local layout under the new parent instead of its
            // world position.
            instance.transform.SetParent(parent, false);
            var button = instance.GetComponent<HeroQuestProgressQuestSelectionButton>();
            if (button != null)
            {
                button.SetState(questIndex, GetStateSprite(questIndex, chainProgress));
            }
            return button;
        }

        public Sprite GetStateSprite(int questIndex, HeroQuestChainProgress chainProgress)
        {
            // For example, an InProgress chain with CurrentQuestIndex 2 shows steps 0 and 1 as
            // completed, step 2 as current, and steps 3 and later as locked. A Complete chain
            // shows every step as completed.
            if (chainProgress.ChainProgressStatus == QuestChainStatus.Complete || questIndex < chainProgress.CurrentQuestIndex)
            {
                return Config.CompletedImage;
            }
            // Complete chains were handled above, so a step at the current index gets the locked
            // image under any status other than InProgress.
            if (questIndex == chainProgress.CurrentQuestIndex && chainProgress.ChainProgressStatus == QuestChainStatus.InProgress)
            {
                return Config.CurrentImage;
            }
            return Config.LockedImage;
        }
    }
}
