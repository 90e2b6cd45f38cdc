/*
 * Mediator for the identity settings menu screen; beyond receiving the view and controller, it
 * adds nothing to ScreenMediator's registration and removal.
 */
namespace IxlaRia
{
	public class IdentitySettingsMenuMediator : ScreenMediator
	{
		[Inject]
		public IdentitySettingsMenuView View { get; set; }
		[Inject]
		public IdentitySettingsController Controller { get; set; }
		
		public IdentitySettingsMenuMediator()
		{
		}
		
		public override void OnRegister()
		{
			base.OnRegister();
		}

		public override void OnRemove()
		{
			base.OnRemove();
		}
	}
}
