/*
 * ChannelLogger that fans each logged message out to the registered listeners, passing either the
 * text or the message delegate unchanged. The HashSet ignores duplicate registrations, null
 * listeners are rejected, and the notification order is not defined.
 */
using System.Collections.Generic;
using BravoNor.Application;

namespace BravoNor.Common
{
    public class ChannelLoggerServer : BravoNor.Engine.ChannelLogger
    {
        private readonly HashSet<ChannelListener> Listeners = new HashSet<ChannelListener>();

        public ChannelLoggerServer()
        {
        }

        protected override void Log(string channelName, Engine.ChannelLoggerLevel level, string message)
        {
            // Listeners must not add or remove listeners while they are being notified, because
            // changing a HashSet during its foreach throws InvalidOperationException.
            foreach (var listener in Listeners)
            {
                listener.Notify(channelName, level, message);
            }
        }

        protected override void Log(string channelName, Engine.ChannelLoggerLevel level, MessageCreator messageCreator)
        {
            foreach (var listener in Listeners)
            {
                listener.Notify(channelName, level, messageCreator);
            }
        }

        public void AddListener(ChannelListener channelListener)
        {
            if (channelListener == null)
            {
                return;
            }
            Listeners.Add(channelListener);
        }

        public void RemoveListener(ChannelListener channelListener)
        {
            Listeners.Remove(channelListener);
        }

        public HashSet<ChannelListener> GetListeners()
        {
            // Returns the live set, so changes made through it affect later logging.
            return Listeners;
        }
    }
}
