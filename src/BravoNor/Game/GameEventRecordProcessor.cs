/*
 * Passes each record, in insertion order, to every added processor that reports it handles the
 * record's type; a record that no processor takes is ignored.
 */
using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Game
{
	public class GameEventRecordProcessor
	{
		readonly List<RecordProcessor> Processors = new List<RecordProcessor> ();

		public GameEventRecordProcessor ()
		{
		}

		public virtual void AddProcessor(RecordProcessor processor)
		{
			Processors.Add (processor);
		}

		public virtual void ProcessRecord(Record record)
		{
			foreach (RecordProcessor processor in Processors)
			{
				if (processor.ProcessesType (record.RecordType))
				{
					processor.ProcessRecord (record);
				}
			}
		}
	}
}
