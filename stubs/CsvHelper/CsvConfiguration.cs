// Stands in for CsvHelper's old (2.x) CsvHelper.Configuration.CsvConfiguration: the reader/writer settings.
namespace CsvHelper.Configuration
{
	public class CsvConfiguration
	{
		// When true, the first record is the header and is not returned as data.
		public bool HasHeaderRecord { get; set; } = true;
	}
}
