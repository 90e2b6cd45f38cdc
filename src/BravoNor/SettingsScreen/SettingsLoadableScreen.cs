using BravoNor.Common;
using UnityEngine;

namespace BravoNor.SettingsScreen
{
    /// <summary>
    /// Sets the Initial tab for the settings screen when the prefabs are instantiated.
    /// </summary>
    public class SettingsLoadableScreen : PrefabListLoadableScreen
    {
        public SettingsTab InitialTab;

        /// <summary>
        /// Only the Help tab needs action; any other initial tab leaves the screen on its default.
        /// </summary>
        protected override void PrefabInstantiated(string prefabPath, GameObject instantiatedObject)
        {
            SettingsScreenView screenView = instantiatedObject.GetComponent<SettingsScreenView>();

            if (screenView != null && InitialTab == SettingsTab.Help)
            {
                screenView.OnHelpButtonTapped();
            }
        }
    }
}
