/*
 * Wraps ProgressionNavigationStack with a cap on how far forward the player can browse. Once the
 * stack holds LookaheadLimit + 1 progressions, a further Next does not push but sets
 * IsAtLookaheadLimit when a next progression exists; while it is set, the background is the radar
 * prefab, the title key is null and HasNext is false. Previous clears that flag before popping
 * anything.
 */
using System.Collections.Generic;
using BravoNor.Core.Data;

namespace BravoNor.ProgressionScreen
{
    public class ProgressionNavigationModel
    {
        public const string RADAR_PREFAB_PATH = "Prefabs/UI/SearchingForAdventuresScreen";

        private bool IsAtLookaheadLimit;

        /// <summary>
        /// With the default 3 the stack grows to four entries, the start plus three Next steps; a
        /// fourth Next then shows the radar screen.
        /// </summary>
        public int LookaheadLimit = 3;

        [Inject]
        public ProgressionNavigationStack Stack { private get; set; }

        public void ResetProgressionNavigation()
        {
            IsAtLookaheadLimit = false;
            Stack.ResetProgressionNavigation();
        }

        public string GetCurrentBackgroundPrefabName()
        {
            return IsAtLookaheadLimit ? RADAR_PREFAB_PATH : Stack.GetCurrentBackgroundPrefabName();
        }

        public void Next()
        {
            if (StackIsOnLastScreen())
            {
                // If the last progression has no successor, the flag stays false and Next has no
                // effect.
                IsAtLookaheadLimit = Stack.HasNext();
                return;
            }
            
            Stack.Next();
        }

        private bool StackIsOnLastScreen()
        {
            return Stack.Count == LookaheadLimit + 1;
        }

        public bool HasNext()
        {
            return !IsAtLookaheadLimit && Stack.HasNext();
        }

        public bool HasPrevious()
        {
            return Stack.HasPrevious();
        }

        public void Previous()
        {
            if (IsAtLookaheadLimit)
            {
                IsAtLookaheadLimit = false;
                return;
            }

            Stack.Previous();
        }

        public string GetCurrentProgressionName()
        {
            return Stack.GetCurrentProgressionName();
        }

        public string GetProgressionTitleLocKey()
        {
            return IsAtLookaheadLimit ? null : GetCurrentProgressionTitleKeyFromStack();
        }

        private string GetCurrentProgressionTitleKeyFromStack()
        {
            var progression = Stack.GetCurrentProgressionConfig();
            return progression != null ? progression.TitleKey : null;
        }
    }
}
