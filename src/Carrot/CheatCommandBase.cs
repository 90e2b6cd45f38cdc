/// <summary>
/// At this level there exists only a name for the command.  The command can do many things
/// based on the implemented subclasses.  
/// </summary>
/// 

namespace Carrot
{
    /// <summary>
    /// Commands are base unit that are either containers for other 
    /// cheat commands or are one shot commands that are designed to execute
    /// as soon as selected.  
    /// </summary>
    public abstract class CheatCommandBase : ICarrotDatabaseElement
    {
        /// <summary>
        /// Constructor assigns a uniqueueID to the new command internally but otherwise
        /// the command is blank.
        /// </summary>
        public CheatCommandBase()
        {
            // Every command, groups and the database root included, takes the next number from a
            // static counter, so IDs are unique within the process but change between runs.
            CarrotCheatManager.CommandAssignUniqueID( this );
        }

        /// <summary>
        /// When this command is selected, clicked on, or otherwise activated it
        /// will invoke this virtual function.
        /// </summary>
        /// <param name="path"></param>
        public abstract void OnActivate( string path );

        /// <summary>
        /// Some commands (such as toggles), may need to undo something they did.
        /// Otherwise do nothing by not overriding this method.
        /// </summary>
        /// <param name="path"></param>
        public virtual void OnDeactivate( string path )
        {
        }

        /// <summary>
        /// Assigned only by CommandAssignUniqueID; it is what UI adaptors store and what Find and
        /// Activate search for.
        /// </summary>
        public string ID;
        /// <summary>
        /// Required for interface, just returns the command ID
        /// as a string.  ID is assigned on creation.
        /// </summary>
        /// <returns></returns>
        public string Key
        {
            get
            {
                return ID;
            }
        }

        /// <summary>
        /// Name of the command that is viewable..
        /// </summary>
        public string Name;

        /// <summary>
        /// To make use of the multi-adding and removing system your commands
        /// or sub-commands should be tagged with owner names, usually this is
        /// the name of the gameobject that is responsible for this command.
        /// </summary>
        public string OwnerTag;

        /// <summary>
        /// A command is defined as being empty if it has no other commands in
        /// it.  This can signal the cheat system to delete the command from the 
        /// remove.
        /// </summary>
        /// <returns></returns>
        public virtual bool IsEmpty()
        {
            // Leaf commands are never empty, so the cleanup passes in CheatCommandGroup remove
            // them only by owner or name.
            return false;
        }

        /// <summary>
        /// Removes all of the commands owned by the named owner.
        /// </summary>
        /// <param name="ownerTag"></param>
        public virtual void Remove(string ownerTag)
        {
        }

        /// <summary>
        /// Removes the specified command within a specific owner
        /// space.  
        /// </summary>
        /// <param name="ownerTag"></param>
        /// <param name="name"></param>
        public virtual void Remove( string ownerTag, string name )
        {
        }

        /// <summary>
        /// Leaves hold no groups, so this default does nothing; CheatCommandGroup overrides it to
        /// recurse.
        /// </summary>
        public virtual void RemoveGroup(string groupName)
        {

        }
    }
}
