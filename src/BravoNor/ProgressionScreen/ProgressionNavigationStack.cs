/*
 * Keeps the chain of progressions the player has browsed as a stack of names, seeded with the
 * configured progression node's progression. Next pushes the current config's NextProgression,
 * Previous pops but never below one entry, and the top name resolves to a config through
 * ProgressionDataService.
 */
using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Game;

namespace BravoNor.ProgressionScreen
{
    public class ProgressionNavigationStack
    {
        public const string DEFAULT_PREFAB_PATH_FOR_PROGRESSION = "Prefabs/ProgressionBackgrounds/PlantProgressionBackground1";

        private readonly Stack<string> ProgressionStack = new Stack<string>();        

        [Inject]
        public ProgressionDataService ProgressionDataService { private get; set; }

        [Inject]
        public GameConfig Config { private get; set; }

        public virtual void ResetProgressionNavigation()
        {
            // Clearing before pushing leaves exactly one entry, the progression of
            // GameConfig.ProgressionNode.
            ProgressionStack.Clear();
            string startProgression = Config.ProgressionNode.ProgressionName;
            ProgressionStack.Push(startProgression);
        }

        public virtual string GetCurrentBackgroundPrefabName()
        {
            ProgressionConfig progression = GetCurrentProgressionConfig();
            // HasMapPrefab is true when the config is null or its MapPrefabName is empty, and that
            // case yields the default plant background path; otherwise the config's own
            // MapPrefabName is returned.
            return HasMapPrefab(progression) ? DEFAULT_PREFAB_PATH_FOR_PROGRESSION : progression.MapPrefabName;
        }

        private static bool HasMapPrefab(ProgressionConfig progression)
        {
            return progression == null || string.IsNullOrEmpty(progression.MapPrefabName);
        }

        public virtual void Next()
        {
            ProgressionConfig current = GetCurrentProgressionConfig();
            if (HasNext(current))
            {
                // No push when the current progression has no config or an empty NextProgression.
                ProgressionStack.Push(current.NextProgression);
            }
        }

        public virtual bool HasNext()
        {
            ProgressionConfig current = GetCurrentProgressionConfig();
            return HasNext(current);
        }

        public ProgressionConfig GetCurrentProgressionConfig()
        {
            string progressionName = GetCurrentProgressionName();
            return ProgressionDataService.GetProgressionConfig(progressionName);
        }

        private bool HasNext(ProgressionConfig config)
        {
            return config != null && !string.IsNullOrEmpty(config.NextProgression);
        }

        public virtual bool HasPrevious()
        {
            // The starting progression stays on the stack; Previous with a single entry does
            // nothing.
            return ProgressionStack.Count > 1;
        }

        public virtual void Previous()
        {
            if (HasPrevious())
            {
                ProgressionStack.Pop();
            }
        }

        public virtual string GetCurrentProgressionName()
        {
            // Null only while the stack is empty, before ResetProgressionNavigation seeds it.
            return ProgressionStack.Count > 0 ? ProgressionStack.Peek() : null;
        }

        public virtual int Count
        {
            get { return ProgressionStack.Count; }
        }
    }
}
