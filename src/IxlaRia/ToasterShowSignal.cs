/*
 * Signal that carries a chat event and a friend record to ToasterShowCommand.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class ToasterShowSignal : Signal<ChatEventRecord, FriendRecord>
    {
    }
}
