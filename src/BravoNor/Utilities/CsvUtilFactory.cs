/*
 * Creates CsvHelper readers and writers, either over files opened through the injected FileSystem
 * or over an in-memory string. All of them treat the first row as data, not as a header.
 * GetInstance builds a factory without injection by supplying the FileSystemImpl singleton.
 */
using System.IO;
using CsvHelper;
using CsvHelper.Configuration;

namespace BravoNor.Utilities
{
	public class CsvUtilFactory
	{
		[Inject]
		public FileSystem FileSystem { private get; set; }

		public static CsvUtilFactory GetInstance()
		{
			return new CsvUtilFactory { FileSystem = FileSystemImpl.GetInstance() };
		}

		public virtual ICsvWriter CreateCsvWriter(string path)
		{
			TextWriter streamWriter = FileSystem.CreateFileWriter(path);
			return new CsvWriter(streamWriter, GetConfiguration());
		}

		public virtual ICsvReader CreateCsvReader(string path)
		{
			TextReader streamReader = FileSystem.CreateFileReader(path);
			return new CsvReader(streamReader, GetConfiguration());
		}

		public virtual ICsvReader CreateCsvStringReader(string text)
		{
			var stringReader = new StringReader(text);
			return new CsvReader(stringReader, GetConfiguration());
		}

		private CsvConfiguration GetConfiguration()
		{
			return new CsvConfiguration {HasHeaderRecord = false};
		}
	}
}
