// Stands in for the maker's metrics (telemetry) client LanroNix.Copernicus: ICopernicus and
// NullCopernicus, the client used when usage sharing is off, which drops every metric.
using System.Collections;

namespace LanroNix.Copernicus
{
	public interface ICopernicus
	{
		void Update();

		// Saves the metrics not yet sent, so a later run can send them.
		void Close();

		void SendMetric(string table, Hashtable payload);

		// The metric is kept only when the provider's key is below the throttle's value for the table.
		void SendMetric(string table, Hashtable payload, SamplingKeyProvider samplingKeyProvider);
	}

	public class NullCopernicus : ICopernicus
	{
		public void Update()
		{
		}

		public void Close()
		{
		}

		public void SendMetric(string table, Hashtable payload)
		{
		}

		public void SendMetric(string table, Hashtable payload, SamplingKeyProvider samplingKeyProvider)
		{
		}
	}
}
