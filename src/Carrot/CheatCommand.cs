namespace Carrot
{
    /// <summary>
    /// Templatized input data for callback/event 
    /// </summary>
    public class CheatCommand<T> : CheatCommandBase
    {
        /// <summary>
        /// Callback declaration when command is activated via toggle or other event.
        /// </summary>
        /// <param name="data"></param>
        public delegate void CheatCommandActivated( T data );

        /// <summary>
        /// Hook event for subscribing to input data changes.
        /// </summary>
        public event CheatCommandActivated CommandActivated;

        /// <summary>
        /// Additional data used by listeners to identify
        /// how/why this was triggered.
        /// </summary>
        public T Context;

        /// <summary>
        /// Constructs a new command with the name, a callback
        /// and finally an optional context of T.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="callback"></param>
        /// <param name="context"></param>
        public CheatCommand( string name, CheatCommandActivated callback, T context = default(T) )
        {
            // The base constructor has already run at this point, so the ID is assigned before any
            // field here is set.
            Name = name;
            Context = context;
            // A null callback leaves the event with no handlers, and OnActivate would then throw.
            CommandActivated += callback;
        }

        /// <summary>
        /// Constructs a new command with the ownertag tacked on.  
        /// See the non-parameterized version for more details since
        /// this serves the same purpose as that function but is specifically
        /// for multisystem use.
        /// </summary>
        /// <param name="ownerTag"></param>
        /// <param name="name"></param>
        /// <param name="callback"></param>
        /// <param name="context"></param>
        public CheatCommand(string ownerTag, string name, CheatCommandActivated callback, T context = default(T) )
        {
            // An empty or null owner tag is filled in from the parent group when added through
            // CheatCommandGroup.Add(command).
            OwnerTag = ownerTag;
            Name = name;
            Context = context;
            CommandActivated += callback;
        }

        /// <summary>
        /// Static overload for making creation a little easier but not
        /// necessarily useful outside the library.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="callback"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public static CheatCommand<T> Create( string name, CheatCommandActivated callback, T context = default(T) )
        {
            return new CheatCommand<T>( name, callback, context );
        }

        /// <summary>
        /// Static overload creating the same way as described above.
        /// </summary>
        /// <param name="ownerTag"></param>
        /// <param name="name"></param>
        /// <param name="callback"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public static CheatCommand<T> Create( string ownerTag, string name, CheatCommandActivated callback, T context = default(T) )
        {
            return new CheatCommand<T>( ownerTag, name, callback, context );
        }

        /// <summary>
        /// Called when cheat command is activated by UI interaction.
        /// Alerts listeners via event, passing along the context.
        /// </summary>
        /// <param name="path"></param>
        public override void OnActivate( string path )
        {
            // Invoked without a null check, so a command built with a null callback, or whose
            // handlers were all removed, throws here. The path is not used.
            CommandActivated( Context );
        }
    }

    /// <summary>
    /// String-context shorthand; unlike the generic form it has no owner-tag constructor and the
    /// context is required.
    /// </summary>
    public class CheatCommand : CheatCommand<string>
    {
        public CheatCommand( string name, CheatCommandActivated callback, string context )
            : base( name, callback, context )
        {
        }
    }

}
