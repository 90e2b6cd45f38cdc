namespace IxlaRia
{
    /// <summary>
    /// Screen mediator for the inbox list; it only receives the injected view.
    /// </summary>
    public class InboxListMediator : ScreenMediator
    {
        [Inject]
        public InboxListView View { private get; set; }

        public InboxListMediator()
        {
        }
    }
}
