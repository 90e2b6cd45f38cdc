using System.Collections.Generic;
using UnityEngine;

namespace Carrot
{
    /// <summary>
    /// This specific issue manages and encapsulates the cheat database and the cheat
    /// commands that can be issued at runtime.  A cheat command could be executed
    /// by code elsewhere, via a hidden input system at runtime or through the cheat console
    /// which is part of this library.   
    /// 
    /// Supported commands and toggles are available and new commands can derive from
    /// CheatCommandBase or simply use the existing binder classes.
    /// </summary>
    [AddComponentMenu( "Carrot/Cheats/Cheat Manager" )]
    public class CarrotCheatManager : SingletonMonoBehaviour<CarrotCheatManager>
    {
        /// <summary>
        /// Description of the cheat event handler, raised when the set of
        /// cheats changes.
        /// </summary>
        public delegate void CheatEventHandler();
        public event CheatEventHandler CheatSetChanged;

        /// <summary>
        /// Simple event to indicate cheat path has changed, useful
        /// for cheat views.
        /// </summary>
        public delegate void CheatPathEventHandler( string path );
        public event CheatPathEventHandler CheatPathChanged;

        CheatCommandDatabase Database = new CheatCommandDatabase();
        public CheatCommandDatabase CommandDatabase
        {
            get
            {
                return Database;
            }
        }

        /// <summary>
        /// To allow pre-selecting of a path and defaults to the 'root'.
        /// Set via the cheat commands and not directly, you can get
        /// the value from this class only.
        /// </summary>
        string selectedCommandPath = string.Empty;
        public string SelectedCommandPath
        {
            get
            {
                return selectedCommandPath;
            }
            set
            {
                // Setting the same path again raises nothing, so views are not redrawn needlessly.
                if(selectedCommandPath != value)
                {
                    selectedCommandPath = value;
                    OnCheatPathChanged();
                }
            }
        }

        /// <summary>
        /// Opens a path within the given owner namespace.  Owner names usually
        /// refer to the game object, and when using a vanilla cheat manager, this
        /// is redundant, but once other ownership systems are included this path
        /// can be used to isolate cheats from each other.
        /// </summary>
        /// <param name="category"></param>
        public CheatCommandGroup OpenPath( string ownerTag, string category )
        {
            return Database.OpenPath( ownerTag, category );
        }

        /// <summary>
        /// Removes all cheat commands and categories that belong to the supplield
        /// ownerTag.
        /// </summary>
        /// <param name="ownerTag"></param>
        public void RemoveAll( string ownerTag )
        {
            // Removal is recursive and also drops groups left empty, whatever their owner.
            Database.Remove( ownerTag );

            OnCheatSetChanged();
        }

        /// <summary>
        /// Removes any sub-categories from the supplied category.
        /// </summary>
        /// <param name="category"></param>
        public void RemoveCategory( string category )
        {
            Database.RemoveGroup( category );

            OnCheatSetChanged();
        }

        /// <summary>
        /// Removes a specific cheat command from a specific owner.
        /// </summary>
        /// <param name="ownerTag"></param>
        /// <param name="commandName"></param>
        public void RemoveSingle( string ownerTag, string commandName )
        {
            Database.Remove( ownerTag, commandName );

            OnCheatSetChanged();
        }

        /// <summary>
        /// Assigns a unique ID to new commands, it's called by every command upon
        /// creation.
        /// </summary>
        /// <param name="command"></param>
        public static void CommandAssignUniqueID( CheatCommandBase command )
        {
            // Pre-increment makes the first ID "1". The counter is static and shared by every
            // manager, and is never reset.
            UniqueID++;
            command.ID = UniqueID.ToString();
        }

        /// <summary>
        /// Alerts listeners that the cheat set has changed.
        /// </summary>
        void OnCheatSetChanged()
        {
            if ( CheatSetChanged != null )
            {
                CheatSetChanged();
            }
        }

        /// <summary>
        /// Alerts listeners that the selected cheat path has changed.
        /// </summary>
        void OnCheatPathChanged()
        {
            if ( CheatPathChanged != null )
            {
                CheatPathChanged( SelectedCommandPath );
            }
        }

        static uint UniqueID = 0;
    }
}
