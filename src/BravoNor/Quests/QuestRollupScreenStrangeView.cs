/*
 * Screen-level holder for the rollup view, the quest panel prefab and the panel config.
 */
using BravoNor.Common;

namespace BravoNor.Quests
{
	public class QuestRollupScreenStrangeView : ScreenView<QuestRollupScreenContext>
	{
        public QuestRollupScreenView View;

        public UnityEngine.GameObject QuestPanelPrefab; 

        public QuestPanelConfig QuestPanelConfig;
	}
}
