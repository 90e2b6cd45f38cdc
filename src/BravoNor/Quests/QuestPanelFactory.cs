/*
 * Creates quest panels from a prefab, loading the prefab and its shared QuestPanelConfig on first
 * use and giving each new panel that config.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace BravoNor.Quests
{
    public class QuestPanelFactory
    {
        public const string PREFAB_PATH = "Prefabs/UI/QuestPanel";

        bool HasLoadedResources;

        private QuestPanelConfig PanelConfig;
        private Object PanelPrefab;

        [Inject]
        public ResourceLoader Loader { private get; set; }

        /// <summary>
        /// Loads at most once; the flag is set even when a load returns null, so a failed load is
        /// not retried.
        /// </summary>
        private void EnsureResourcesLoaded()
        {
            if (!HasLoadedResources)
            {
                PanelConfig = Loader.LoadResource<QuestPanelConfig>(QuestPanelConfig.CONFIG_FILE_PATH);
                PanelPrefab = Loader.LoadResource<Object>(PREFAB_PATH);
                HasLoadedResources = true;
            }
        }

        public QuestPanelView Create([NotNull] Transform parent)
        {
            EnsureResourcesLoaded();

            var instantiated = Object.Instantiate(PanelPrefab, Vector3.zero, Quaternion.identity) as GameObject;

            // Null when the prefab is missing or is not a GameObject, because the as-cast fails.
            if (instantiated == null)
            {
                return null;
            }

            // worldPositionStays false keeps the zero position as the local position under the
            // parent.
            instantiated.transform.SetParent(parent, false);
            instantiated.name = "QuestPanel";

            var panelView = instantiated.GetComponent<QuestPanelView>();
            // A prefab without QuestPanelView yields null, and the new instance stays under the
            // parent.
            if (panelView == null)
            {
                return null;
            }

            SetConfig(panelView);

            return panelView;
        }

        /// <summary>
        /// Passes whatever PanelConfig holds, which is null until a Create call has loaded
        /// resources.
        /// </summary>
        public void SetConfig([NotNull] QuestPanelView panelView)
        {
            panelView.SetConfig(PanelConfig);
        }
    }
}
