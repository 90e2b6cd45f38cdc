// Stands in for CsvHelper's old (2.x) ICsvReader/CsvReader: reads RFC 4180 records (quoted fields,
// doubled quotes, line breaks inside quotes) from a TextReader, one record per Read().
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CsvHelper.Configuration;

namespace CsvHelper
{
	public interface ICsvReader : IDisposable
	{
		bool Read();

		string GetField(int index);
	}

	public class CsvReader : ICsvReader
	{
		/// <summary>
		/// The delimiter and quote character are fixed here. CsvHelper takes them from
		/// CsvConfiguration.Delimiter and CsvConfiguration.Quote, which this stub's configuration
		/// does not have.
		/// </summary>
		private const char Delimiter = ',';
		private const char Quote = '"';

		private readonly TextReader reader;
		private readonly CsvConfiguration configuration;
		private string[] record;
		private bool started;

		public CsvReader(TextReader reader, CsvConfiguration configuration)
		{
			this.reader = reader ?? throw new ArgumentNullException(nameof(reader));
			this.configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
		}

		public bool Read()
		{
			if (!started)
			{
				started = true;
				if (configuration.HasHeaderRecord)
				{
					if (ReadRecord() == null)
					{
						return false;
					}
				}
			}
			record = ReadRecord();
			return record != null;
		}

		public string GetField(int index)
		{
			if (record == null)
			{
				throw new InvalidOperationException("Read() must be called and return true before GetField.");
			}
			if (index < 0 || index >= record.Length)
			{
				throw new IndexOutOfRangeException($"Field {index} is outside the record of {record.Length} fields.");
			}
			return record[index];
		}

		// Returns the next record, or null at the end of the text. Blank lines are skipped.
		private string[] ReadRecord()
		{
			while (true)
			{
				int c = reader.Peek();
				if (c < 0)
				{
					return null;
				}
				if (c == '\r' || c == '\n')
				{
					ReadLineEnd();
					continue;
				}
				break;
			}
			var fields = new List<string>();
			var field = new StringBuilder();
			bool inQuotes = false;
			while (true)
			{
				int c = reader.Read();
				if (inQuotes)
				{
					if (c < 0)
					{
						break;
					}
					if (c == Quote)
					{
						if (reader.Peek() == Quote)
						{
							reader.Read();
							field.Append(Quote);
						}
						else
						{
							inQuotes = false;
						}
					}
					else
					{
						field.Append((char)c);
					}
					continue;
				}
				if (c < 0 || c == '\n' || c == '\r')
				{
					if (c == '\r' && reader.Peek() == '\n')
					{
						reader.Read();
					}
					break;
				}
				if (c == Delimiter)
				{
					fields.Add(field.ToString());
					field.Clear();
				}
				else if (c == Quote && field.Length == 0)
				{
					inQuotes = true;
				}
				else
				{
					field.Append((char)c);
				}
			}
			fields.Add(field.ToString());
			return fields.ToArray();
		}

		private void ReadLineEnd()
		{
			if (reader.Read() == '\r' && reader.Peek() == '\n')
			{
				reader.Read();
			}
		}

		public void Dispose()
		{
			reader.Dispose();
		}
	}
}
