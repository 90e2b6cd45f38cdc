using UnityEngine;

namespace IxlaRia
{
	/// <summary>
	/// This Command sets up the root of the Antelope UI using the mediator's game object as the parent object
	/// </summary>
	public class SetupAntViewRootCommand : strange.extensions.command.impl.Command 
	{
		/// <summary>
		/// ContextView is the GameObject the context was built on. The UI root is placed under it.
		/// </summary>
		[Inject (strange.extensions.context.api.ContextKeys.CONTEXT_VIEW)]  public GameObject 			ContextView 	{ get; set; }
		[Inject]															 public IScreenLoader 		ScreenLoader 	{ get; set; }
		
		/// <summary>
		/// This Command sets up the root of the Antelope UI using the mediator's game object as the parent object
		/// </summary>
		public override void Execute()
		{
			// FindChild searches direct children only. Reusing an existing root means running this
			// command again does not create duplicates.
			Transform drillDown = ContextView.transform.FindChild ("AntViewRoot");
			GameObject antViewRoot = drillDown != null? drillDown.gameObject : null;

			if (antViewRoot == null) 
			{
				antViewRoot = new GameObject ("AntViewRoot");
				antViewRoot.transform.SetParent (ContextView.transform);
			}

			ScreenLoader.SetRoot (antViewRoot);
		}
	}
}
