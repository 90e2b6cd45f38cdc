/*
 * A plain Exception subclass with only a parameterless constructor, so it carries the default
 * message.
 */
using System;

namespace BravoNor.Engine
{
	public class MultipleComponentsException : Exception
	{
		/** overloads **/
		public MultipleComponentsException() : base(){ }
	}
}
