/*
 * Forms a node of the cheat command tree, where Commands holds plain commands and nested groups.
 * OpenPath creates child groups on demand, and Find walks the tree by ID while building a '~'
 * separated path. The removal methods recurse into children before filtering this level, so groups
 * emptied below are pruned on the way back up. Activating or deactivating a group writes the
 * resulting path into the cheat manager's selected path.
 */
using System.Collections.Generic;

namespace Carrot
{
    public class CheatCommandGroup : CheatCommandBase
    {
        public List<CheatCommandBase> Commands = new List<CheatCommandBase>();

        public CheatCommandGroup( string ownerTag, string name )
        {
            Name = name;
            OwnerTag = ownerTag;
        }

        public override bool IsEmpty()
        {
            return Commands.Count == 0;
        }

        public override void Remove( string ownerTag )
        {
            // Children prune themselves first so the IsEmpty test below sees their final state;
            // only groups can report empty, so any group left with no commands is dropped here,
            // whatever its owner.
            Commands.ForEach( delegate ( CheatCommandBase command )
            {
                command.Remove( ownerTag );
            }
            );

            Commands.RemoveAll( delegate ( CheatCommandBase command )
            {
                return command.OwnerTag == ownerTag || command.IsEmpty();
            }
            );
        }

        public override void Remove( string ownerTag, string commandName )
        {
            Commands.ForEach( delegate ( CheatCommandBase command )
            {
                command.Remove( ownerTag, commandName );
            }
            );

            Commands.RemoveAll( delegate ( CheatCommandBase command )
            {
                // && binds tighter than ||, so a command goes when both owner and name match, or
                // when it is an empty group.
                return command.OwnerTag == ownerTag && command.Name == commandName || command.IsEmpty();
            }
            );
        }

        /// <summary>
        /// Example: root (depth 0) holds group A, which holds group B holding command X; B sets the
        /// path to B~X, A prefixes it to A~B~X, and root adds nothing, while a command directly
        /// under root yields just its name. A child group's own key is checked before its contents.
        /// </summary>
        public CheatCommandBase Find( string key, ref string path, int depth )
        {
            foreach( var command in Commands)
            {
                if (command.Key == key)
                {
                    if ( depth > 0 )
                    {
                        path = this.Name + CheatPath.PathSeparator;
                    }

                    path = path + command.Name;

                    return command;
                }
                else if ( command is CheatCommandGroup )
                {
                    CheatCommandBase foundCommand = ((CheatCommandGroup)command).Find( key, ref path, depth + 1 );
                    if(foundCommand != null)
                    {
                        if ( depth > 0 )
                        {
                            path = this.Name + CheatPath.PathSeparator + path;
                        }

                        return foundCommand;
                    }
                }
            }

            // Resets the shared ref so a failed subtree search leaves no partial path behind.
            path = string.Empty;

            return null;
        }

        public void Add( string subGroupName, CheatCommandBase command )
        {
            // A subgroup created here takes the command's owner, and the name is matched whole
            // rather than split on '~'.
            CheatCommandGroup path = OpenPath( command.OwnerTag, subGroupName );
            path.Commands.Add( command );
        }

        public CheatCommandGroup OpenPath( string ownerTag, string subGroupName )
        {
            // An existing group is returned whatever its owner, so repeated calls never add
            // duplicates.
            CheatCommandGroup group = FindGroup( subGroupName );
            if (group == null)
            {
                group = CheatCommandGroup.Create( ownerTag, subGroupName );
                Commands.Add( group );
            }

            return group;
        }

        public CheatCommandGroup OpenPath( string subGroupName )
        {
            return OpenPath( this.OwnerTag, subGroupName );
        }

        public CheatCommandGroup FindPath( string path )
        {
            CheatCommandGroup group = FindGroup( path );

            return group;
        }

        public override void RemoveGroup( string groupName )
        {
            Commands.ForEach( delegate ( CheatCommandBase command )
            {
                command.RemoveGroup( groupName );
            }
            );

            // Matching groups are removed at every depth along with all their contents; plain
            // commands sharing the name stay.
            Commands.RemoveAll( delegate ( CheatCommandBase command )
            {
                return command is CheatCommandGroup && command.Name == groupName;
            }
            );
        }

        public CheatCommandGroup FindGroup( string groupName )
        {
            foreach( var command in Commands)
            {
                if(command is CheatCommandGroup && command.Name == groupName)
                {
                    return command as CheatCommandGroup;
                }
            }

            return null;
        }

        public CheatCommandGroup Add( CheatCommandBase command )
        {
            Commands.Add( command );

            // Inheriting the group's owner lets owner-based Remove drop the command along with the
            // rest of that owner's entries.
            if(string.IsNullOrEmpty(command.OwnerTag))
            {
                command.OwnerTag = this.OwnerTag;
            }

            return this;
        }

        /// <summary>
        /// Called when a group is clicked, which makes its path the
        /// selected command path of the cheat manager.
        /// </summary>
        /// <param name="path"></param>
        public override void OnActivate( string path )
        {
            CarrotCheatManager.Instance.SelectedCommandPath = path;
        }

        public override void OnDeactivate(string path)
        {
            // For example A~B becomes A, and A becomes empty, which returns the selection to the
            // root.
            CarrotCheatManager.Instance.SelectedCommandPath = CheatPath.RemoveLastGroup(path);
        }

        public static CheatCommandGroup Create( string ownerTag, string name )
        {
            return new CheatCommandGroup( ownerTag, name );
        }
    }
}
