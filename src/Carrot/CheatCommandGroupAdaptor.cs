namespace Carrot
{
    /// <summary>
    /// Shows a group as active when the selected command path lies within it.
    /// </summary>
    public class CheatCommandGroupAdaptor : CheatCommandToggleAdaptor
    {
        public override void SetData( object data )
        {
            base.SetData( data );

            string selectedPath = CarrotCheatManager.Instance.SelectedCommandPath;
            string commandPath = CarrotCheatManager.Instance.CommandDatabase.FindPathForCommand( Key );
            // A group counts as active when the selected path starts with its path; any path
            // matches the empty root path.
            bool isActive = selectedPath.IndexOf( commandPath ) == 0;

            ShowActive( isActive );
        }
    }
}
