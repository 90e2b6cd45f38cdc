using UnityEngine;

namespace IxlaRia
{
	/// <summary>
	/// 	Setup the Identity Component
	/// </summary>
	public class SetupIxlaRiaIdentityComponentCommand : strange.extensions.command.impl.Command 
	{
		/// <summary>
		/// The wrapper is injected rather than taken from IxlaRiaWrapper.Instance, so the bound
		/// instance is used here.
		/// </summary>
		[Inject] public IxlaRiaWrapper 		IxlaRiaWrapper 		{ get; set; }

		/// <summary>
		/// 	Sets up the identity through the wrapper
		/// </summary>
		public override void Execute()
		{
			IxlaRiaWrapper.SetupIdentity ();
		}
	}
}
