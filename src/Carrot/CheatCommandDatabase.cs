using System.Collections.Generic;
using UnityEngine;

namespace Carrot
{
    public class CheatCommandDatabase : ICarrotDatabaseElement, ICarrotDatabase
    {
        /// <summary>
        /// The root group has empty name and owner; its name is never put into paths.
        /// </summary>
        CheatCommandGroup Groups = new CheatCommandGroup( string.Empty, string.Empty );

        public CheatCommandDatabase()
        {

        }

        public string Key
        {
            get
            {
                return "CheatCommands";
            }
        }

        public List<string> GetTopGroupNames()
        {
            List<string> names = new List<string>( Groups.Commands.Count );

            // The cast in foreach assumes every top-level entry is a group; a leaf added directly
            // at the root throws InvalidCastException.
            foreach ( CheatCommandGroup command in Groups.Commands )
            {
                names.Add( command.Name );
            }

            return names;
        }

        /// <summary>
        /// Removes all commands belonging to the specific owner.
        /// </summary>
        /// <param name="ownerTag"></param>
        public void Remove( string ownerTag )
        {
            Groups.Remove( ownerTag );
        }

        /// <summary>
        /// Removes the named command belonging to the specified owner.
        /// </summary>
        /// <param name="ownerTag"></param>
        /// <param name="commandName"></param>
        public void Remove( string ownerTag, string commandName )
        {
            Groups.Remove( ownerTag, commandName );
        }

        /// <summary>
        /// Finds a group and clears all of it's members by name.  
        /// </summary>
        /// <param name="groupName"></param>
        public void RemoveGroup( string groupName )
        {
            Groups.RemoveGroup( groupName );
        }

        public void Add( string category, CheatCommandBase command )
        {
            Groups.Add( category, command );
        }

        /// <summary>
        /// Creates or retrieves a path to a particular child branch.
        /// </summary>
        /// <param name="ownerTag"></param>
        /// <param name="category"></param>
        /// <returns></returns>
        public CheatCommandGroup OpenPath( string ownerTag, string category )
        {
            return Groups.OpenPath( ownerTag, category );
        }

        public CheatCommandGroup FindPath( string path )
        {
            return Groups.FindPath( path );
        }

        /// <summary>
        /// Implements the interface function of ICarrotDatabase.  This simply
        /// returns all the commands in a particular group in this case, as used
        /// by the multi-level UI.  Queries require a '~' separating the levels.
        /// Queries that cannot be matched result in a blank list.
        /// </summary>
        /// <param name="queryName"></param>
        /// <returns></returns>
        public List<ICarrotDatabaseElement> Query( string queryName )
        {
            // An empty query splits into one empty segment, which is looked up as a group named
            // "".
            string[] args = queryName.Split( CheatPath.PathSeparator );
            
            CheatCommandGroup currentGroup = Groups;
            
            // The loop body is empty; each step moves one level down and stops early once a level
            // is missing. For "A~B" it opens A then B.
            for ( int argIter = 0; currentGroup != null && argIter < args.Length; currentGroup = currentGroup.FindGroup( args[ argIter ] ), argIter++ );

            // Any missing level makes the whole query fail and return an empty list, not a partial
            // one.
            if ( currentGroup == null )
            {
                Debug.LogError( Key + " Database : Unsupported Query " + queryName );
                return new List<ICarrotDatabaseElement>();
            }

            // A new list is returned, so callers cannot change the tree through it.
            return currentGroup.Commands.ConvertAll<ICarrotDatabaseElement>( ( objBase ) => { return objBase; } );
        }

        /// <summary>
        /// Find a specific command within the system based on command ID (not path).
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public List<ICarrotDatabaseElement> Find( string key )
        {
            List<ICarrotDatabaseElement> elements = new List<ICarrotDatabaseElement>();

            string path = string.Empty;
            CheatCommandBase foundCommand = Groups.Find( key, ref path, 0 );
            if ( foundCommand != null )
            {
                elements.Add( foundCommand as ICarrotDatabaseElement );
            }

            return elements;
        }

        /// <summary>
        /// Find a specific command with the given ID. No secondary key is used. 
        /// </summary>
        /// <param name="key"></param>
        /// <param name="secondaryKey"></param>
        /// <returns></returns>
        public List<ICarrotDatabaseElement> Find( string key, string secondaryKey)
        {
            return Find( key );
        }

        /// <summary>
        /// Since the internal structure for command navigation is a tree, we need to
        /// walk it block by block (iterate through the groups) until we find the
        /// cheat command.
        /// 
        /// So, basically this is copying Find() but if we do a command selection we don't
        /// already know the path.  The find method reports paths for navigation purposes or
        /// to locate cheat ids which is the foundation of our command selection.  This is
        /// the more lookup on-click method used.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string FindPathForCommand( string key )
        {
            string path = string.Empty;
            // The found command is discarded; a missing key gives an empty string, the same as a
            // command at root level.
            Groups.Find( key, ref path, 0 );

            return path;
        }

        /// <summary>
        /// Searches the system for the cheat with the correct name.  If we can't find
        /// it output a log and correct.  The command is then 'activated', this might result
        /// in it telling interested parties directly (such as a TOGGLE), or to follow
        /// a path on a group, or to do something that was custom made for it.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public CheatCommandBase Activate( string key )
        {
            string path = string.Empty;
            CheatCommandBase cheat = Groups.Find( key, ref path, 0 );
            if ( cheat != null )
            {
                // The path passed on is the one built during the search, so groups navigate to
                // their own full path.
                cheat.OnActivate( path );
            }
            else
            {
                // Views keep IDs after the tree changes, so a stale button lands here instead of
                // throwing.
                Debug.LogWarning( "Cheat Command Activation: No cheat with key [" + key + "] found.  Was cheat removed after cheat menu instantiated?" );
            }

            return cheat;
        }

        /// <summary>
        /// Search and called deactivate on the command if found.  This let's
        /// toggles deactivate so you don't always have to.
        /// </summary>
        /// <param name="key"></param>
        public void Deactivate( string key )
        {
            string path = string.Empty;
            CheatCommandBase cheat = Groups.Find( key, ref path, 0 );

            if ( cheat != null )
            {
                // Only groups and custom commands react; CheatToggle does not override
                // OnDeactivate.
                cheat.OnDeactivate( path );
            }
            else
            {
                Debug.LogWarning( "Cheat Command Deactivation: No cheat with key [" + key + "] found.  Was cheat removed after cheat menu instantiated?" );
            }
        }
    }
}
