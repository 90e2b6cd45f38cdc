namespace Carrot
{
    /// <summary>
    /// Represents a toggle that can hook a boolean event with a description.
    /// </summary>
    public class CheatToggle : CheatCommandBase
    {
        /// <summary>
        /// Callback declaration when value of toggle changes.
        /// </summary>
        /// <param name="value"></param>
        public delegate void CheatToggleChanged( bool value, string data );

        /// <summary>
        /// Hook event for subscribing to toggle changes.
        /// </summary>
        public event CheatToggleChanged ToggleChanged;

        /// <summary>
        /// Additional text data used by listeners to identify
        /// how/why this was triggered.
        /// </summary>
        public string Context;

        /// <summary>
        /// Current state of the toggle, as it is toggled, so too is this value and can
        /// be used to affect states elsewhere.
        /// </summary>
        public bool Value;

        /// <summary>
        /// Constructs a new toggle command with the name, value (since this is bool)
        /// and finally a callback with a text context.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <param name="callback"></param>
        /// <param name="context"></param>
        public CheatToggle( string name, bool value, CheatToggleChanged callback, string context = "" )
        {
            // Value is set without raising ToggleChanged, so the start value is not reported to
            // listeners.
            Name = name;
            Context = context;
            ToggleChanged += callback;
            Value = value;
        }

        /// <summary>
        /// Constructs a new toggle command with the ownertag tacked on.  
        /// See the non-parameterized version for more details since
        /// this serves the same purpose as that function but is specifically
        /// for multisystem use.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <param name="callback"></param>
        /// <param name="context"></param>
        public CheatToggle( string ownerTag, string name, bool value, CheatToggleChanged callback, string context = "" )
        {
            OwnerTag = ownerTag;
            Name = name;
            Context = context;
            ToggleChanged += callback;
            Value = value;
        }

        /// <summary>
        /// Static overload for making creation a little easier but not
        /// necessarily useful outside the library.
        /// </summary>
        /// <param name="startValue"></param>
        /// <param name="name"></param>
        /// <param name="callback"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public static CheatToggle Create( string name, bool startValue, CheatToggleChanged callback, string context = "" )
        {
            return new CheatToggle( name, startValue, callback, context );
        }

        /// <summary>
        /// Static overload creating the same way as described above.
        /// </summary>
        /// <param name="ownerTag"></param>
        /// <param name="startValue"></param>
        /// <param name="name"></param>
        /// <param name="callback"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public static CheatToggle Create( string ownerTag, string name, bool startValue, CheatToggleChanged callback, string context = "" )
        {
            return new CheatToggle( ownerTag, name, startValue, callback, context );
        }

        /// <summary>
        /// Called when cheat command is activated by UI interaction.
        /// We'll just toggle our value and alert listeners via event.
        /// </summary>
        /// <param name="path"></param>
        public override void OnActivate( string path )
        {
            // The value is flipped before listeners run, so they receive the new state.
            Value = !Value;
            // No null check; a toggle with no callback throws here, after Value has already
            // flipped.
            ToggleChanged( Value, Context );
        }
    }
}
