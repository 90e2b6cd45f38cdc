using strange.extensions.signal.impl;
using UnityEngine;

namespace IxlaRia
{
	/// <summary>
	/// A strange extension signal which is dispatched after Nimble Messaging Service is connected.
	/// </summary>
	public class MessagingServiceConnectedSignal : Signal
	{
	}
}
