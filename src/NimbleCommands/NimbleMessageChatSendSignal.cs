/*
 * Carries the message data and the completion delegate to its listeners.
 */
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;

namespace NimbleCommands
{
    public class NimbleMessageChatSendSignal : Signal<NimbleMessageData, NimbleCommandDelegate> { }
}
