/*
 * A loadable screen that, as each listed prefab is instantiated, copies FactionType onto the
 * SelectHeroForNewDeckScreenView component of that prefab.
 */
using BravoNor.Common;
using BravoNor.Engine;
using UnityEngine;


namespace BravoNor.UI
{
    public class SelectHeroForNewDeckLoadableScreen : PrefabListLoadableScreen
    {
        public FactionType FactionType;

        protected override void PrefabInstantiated(string prefabPath, GameObject instantiatedObject)
        {
            // Each instantiated prefab is expected to carry this component.
            var screen = instantiatedObject.GetComponent<SelectHeroForNewDeckScreenView>();
            screen.Faction = FactionType;
        }
    }
}
