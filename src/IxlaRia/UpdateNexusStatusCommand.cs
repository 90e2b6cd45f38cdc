namespace IxlaRia
{
    /// <summary>
    /// This command is triggered when the nexus connection status changes.
    /// </summary>
    /// <seealso cref="strange.extensions.command.impl.Command" />
    public class UpdateNexusStatusCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }

        /// <summary>
        /// This is the StatusInfo carried by UpdateNexusStatusSignal, injected for this single
        /// execution.
        /// </summary>
        [Inject]
        public NimbleBridge_NexusService.StatusInfo StatusInfo { private get; set; }

        public override void Execute()
        {
            IxlaRiaWrapper.UpdateNexusStatus(StatusInfo);
        }
    }
}
