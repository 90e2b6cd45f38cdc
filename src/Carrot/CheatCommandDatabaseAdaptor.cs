/*
 * Picks which prefab represents each cheat command record in the list UI, and can show or hide a
 * root object.
 */
using UnityEngine;

namespace Carrot
{
    /// <summary>
    /// Chooses the prefab used to display each kind of cheat command.
    /// </summary>
    [AddComponentMenu( "Carrot/Cheats/Internal/Cheat Command Database Adaptor" )]
    public class CheatCommandDatabaseAdaptor : DatabaseAdaptorBase<CheatCommandBase>
    {
        public GameObject PrefabToggle;
        public GameObject PrefabGroup;
        public GameObject RootObjectToHide;

        /// <summary>
        /// Groups and toggles also pass the CheatCommandBase check, so the specific subclasses are
        /// tested first; a null record matches none and gets null.
        /// </summary>
        protected override GameObject GetPrefab( CheatCommandBase record )
        {
            if ( record is CheatCommandGroup )
            {
                return PrefabGroup;
            }

            if ( record is CheatToggle )
            {
                return PrefabToggle;
            }

            if ( record is CheatCommandBase )
            {
                return PrefabDefault;
            }

            return null;
        }

        public void SetVisible( bool visible )
        {
            if ( RootObjectToHide != null )
            {
                RootObjectToHide.SetActive( visible );
            }
        }
    }
}
