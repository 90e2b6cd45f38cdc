using UnityEngine;

namespace BravoNor.Launcher
{
    // The quests' prefabs: the quest screen and the game over flow's quest rollup screen.
    public static partial class Prefabs
    {
        static partial void DeclareQuests()
        {
            EngineLoop.PrefabContents["Prefabs/UI/QuestScreen"] = prefab => prefab.AddComponent<BravoNor.Quests.QuestScreenView>();
            // The game over flow's quest rollup screen (PvE and PvP): its view, with no quest panels.
            EngineLoop.PrefabContents["Prefabs/UI/QuestRollupScreen"] = prefab =>
            {
                var rollup = prefab.AddComponent<BravoNor.Quests.QuestRollupScreenView>();
                rollup.Panels = new System.Collections.Generic.List<BravoNor.Quests.QuestRollupPanelHolderView>();
                prefab.AddComponent<BravoNor.Quests.QuestRollupScreenStrangeView>().View = rollup;
            };
        }
    }
}
