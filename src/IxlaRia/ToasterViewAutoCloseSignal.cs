/*
 * Declares a parameterless signal type with no payload.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace IxlaRia
{
	public class ToasterViewAutoCloseSignal : Signal
	{
	}
}
