// Stands in for Unity/Mono's AOT.MonoPInvokeCallbackAttribute: marks a static method handed to
// native code as a callback. On this runtime it only records the delegate type.
using System;

namespace AOT
{
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type type)
		{
			Type = type;
		}

		public Type Type { get; private set; }
	}
}
