/*
 * An exception whose only data is the message passed to its constructor.
 */
using System;

namespace BravoNor.Editor
{
	public class ViewMapException : Exception
	{
		public ViewMapException(string message)
			: base(message)
		{
		}
	}
}
