/*
 * Adapts a typed Action<T> handler to the untyped Executable interface by casting each record to
 * T.
 */
using System;

namespace BravoNor.Game
{
	public class RecordExecutable<T> : Executable where T : BravoNor.Engine.Record
	{
		private readonly Action<T> Handler;

		public RecordExecutable(Action<T> handler)
		{
			Handler = handler;
		}

		public void Execute(BravoNor.Engine.Record record)
		{
			Handler((T)record);
		}
	}
}
