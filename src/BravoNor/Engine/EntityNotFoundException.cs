/*
 * A plain Exception subclass that only passes its message to the base constructor.
 */
using System;

namespace BravoNor.Engine
{
	public class EntityNotFoundException : Exception
	{

		public EntityNotFoundException(string message) : base(message)
		{
		}
	}
}
