/*
 * Pairs the entry view with the shared base mediator and adds nothing.
 */
namespace IxlaRia{

	public class GameIdentityReconciliationEntryMediator : BaseIdentityReconciliationEntryMediator<GameIdentityReconciliationEntryView>
	{
	}
}
