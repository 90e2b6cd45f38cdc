/*
 * Base command that lets a subclass fill a new DebugMenuEntrySet in BuildEntries and then
 * dispatches the collected entries on AddDebugEntriesSignal. Any exception thrown while building
 * or dispatching is logged on the COMMANDS channel and does not propagate.
 */
using BravoNor.Application;
using BravoNor.Engine;
using System;

namespace BravoNor.Utilities
{
    public abstract class AddDebugMenuScopeCommand : HeroesCommand
    {
        [Inject]
        public AddDebugEntriesSignal AddSignal { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public override void Execute()
        {
            try
            {
                // A fresh set is created on each Execute, so entries from earlier runs are not
                // carried over.
                var debugEntries = new DebugMenuEntrySet();
                BuildEntries(debugEntries);
                AddSignal.Dispatch(debugEntries.GetEntries());

            }
            catch (Exception e)
            {
                ChannelLogger.LogError("COMMANDS", string.Format("Exception while building debug menu entries: {0}", e));
            }
        }

        protected virtual void BuildEntries(DebugMenuEntrySet entrySet)
        {
        }
    }
}
