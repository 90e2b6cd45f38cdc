using UnityEngine;
using strange.extensions.signal.impl;
using KingdomClient;

namespace IxlaRia
{
    /// <summary>
    /// Carries the chat event and the friend who sent it.
    /// </summary>
    public class ToasterShowSignal : Signal<ChatEventRecord, FriendRecord>
    {
    }
}
