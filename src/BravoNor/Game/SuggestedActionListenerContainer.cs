using System.Collections.Generic;
using BravoNor.Core.Data;
using strange.extensions.injector.api;
using strange.framework.api;

namespace BravoNor.Game
{
    /// <summary>
    /// Creates and holds onto sugg actions created by a tutorial
    /// Players could still be engaging with these after we move on to the next node, so that's why we need to hang onto them
    /// </summary>
    public class SuggestedActionListenerContainer
    {
        /// <summary>
        /// Keeps every listener ever started and never removes one, so each listener stays
        /// referenced after it completes.
        /// </summary>
        private readonly List<SuggestedActionListener> Listeners = new List<SuggestedActionListener>();
        
        [Inject]
        public IInjectionBinder Factory { private get; set; }
            
        /// <summary>
        /// Config is assigned before Start, because the handlers read it as soon as any signal
        /// fires.
        /// </summary>
        public virtual void StartListening(SuggestedActionTelemetryConfig config)
        {
            var listener = Factory.GetInstance<SuggestedActionListener>();
            listener.Config = config;
            Listeners.Add(listener);
            listener.Start();
        }
    }
}
