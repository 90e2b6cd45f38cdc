// Stands in for CsvHelper's old (2.x) ICsvWriter/CsvWriter. The game only creates and disposes one,
// so it holds the TextWriter and flushes and closes it on Dispose.
using System;
using System.IO;
using CsvHelper.Configuration;

namespace CsvHelper
{
	public interface ICsvWriter : IDisposable
	{
	}

	public class CsvWriter : ICsvWriter
	{
		private readonly TextWriter writer;

		public CsvWriter(TextWriter writer, CsvConfiguration configuration)
		{
			this.writer = writer ?? throw new ArgumentNullException(nameof(writer));
			if (configuration == null)
			{
				throw new ArgumentNullException(nameof(configuration));
			}
		}

		public void Dispose()
		{
			writer.Flush();
			writer.Dispose();
		}
	}
}
