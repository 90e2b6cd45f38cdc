using UnityEngine;

namespace Carrot
{
    /// <summary>
    /// Binds a cheat command to a UI element showing its name and
    /// activating it when the button is pressed.
    /// </summary>
    [AddComponentMenu( "Carrot/Cheats/Internal/Cheat Command Adaptor" )]
    public class CheatCommandAdaptor : DataAdaptorBase
    {
        public GameObject TextView;
        public GameObject ActivationButton;

        public override void SetData( object data )
        {
            if ( data is CheatCommandBase )
            {
                CheatCommandBase command = data as CheatCommandBase;
                CarrotViewHandlerBase.SetTextDisplay( TextView, command.Name );
                // Only the ID is kept; activation looks the command up again so removed commands
                // are caught.
                Key = command.Key;
            }
        }

        public virtual void Start()
        {
            CarrotViewHandlerBase.SetButtonCallback( ActivationButton, OnCheatActivation );
        }

        protected virtual void OnCheatActivation()
        {
            DoActivate();
        }

        /// <summary>
        /// Activates the bound command through the cheat manager's database.
        /// </summary>
        protected void DoActivate()
        {
            if ( CarrotCheatManager.Exists )
            {
                CheatCommandBase command = CarrotCheatManager.Instance.CommandDatabase.Activate( Key );
                if ( command != null )
                {
                    PostActivate( command );
                }
            }
        }

        protected virtual void PostActivate( CheatCommandBase command )
        {
        }
    }
}
