/*
 * Pairs the confirmation menu view with the shared base mediator and adds nothing.
 */
namespace IxlaRia
{ 
	public class GameIdentityReconciliationConfirmationMenuMediator : BaseIdentityReconciliationConfirmationMenuMediator<GameIdentityReconciliationConfirmationMenuView>
	{
	}
}
