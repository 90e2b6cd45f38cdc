// Stands in for the maker's metrics (telemetry) client, LanroNix.Copernicus.Copernicus. A plain
// stand-in: it sends nothing to a server; it keeps every metric it is sent (after sampling) in
// Queue, saves that queue through its persistor on Close, and takes a saved queue back when created.
using System.Collections;
using System.Collections.Generic;
using LanroNix.Utilities;
using Newtonsoft.Json;
using UnityEngine;

namespace LanroNix.Copernicus
{
	public class Copernicus : ICopernicus
	{
		public const string QUEUE_NAME = "queue";

		public class Metric
		{
			public string Table;
			public Hashtable Payload;
		}

		private readonly IThrottleProvider throttleProvider;
		private readonly ILog logger;
		private readonly IPersistor persistor;
		private readonly List<Metric> queue = new List<Metric>();

		// The server address, product, platform, versions, device id, owner and default sampling key
		// describe where and as whom a real client would send; the stand-in sends nothing.
		public Copernicus(MonoBehaviour parent, IThrottleProvider throttleProvider, string metricsServiceUrl, string product, string platform,
			string productVersion, string metricsVersion, string deviceId, ILog logger, IPersistor persistor,
			SamplingKeyProvider samplingKeyProvider)
		{
			this.throttleProvider = throttleProvider;
			this.logger = logger;
			this.persistor = persistor;
			Restore();
		}

		public IList<Metric> Queue
		{
			get { return queue.AsReadOnly(); }
		}

		public void Update()
		{
		}

		public void Close()
		{
			persistor.Save(QUEUE_NAME, JsonConvert.SerializeObject(queue));
		}

		public void SendMetric(string table, Hashtable payload)
		{
			queue.Add(new Metric { Table = table, Payload = payload });
		}

		// Kept only when the throttle is ready and the user's key is below the table's sampling value.
		public void SendMetric(string table, Hashtable payload, SamplingKeyProvider samplingKeyProvider)
		{
			IThrottle throttle = throttleProvider.GetThrottle();
			if (!throttle.IsInitialized())
			{
				logger.Warning("Copernicus: throttle not ready, metric for table " + table + " dropped.");
				return;
			}
			if (samplingKeyProvider.GetSamplingKey() >= throttle.GetSamplingValueFor(table))
			{
				logger.Debug("Copernicus: metric for table " + table + " sampled out.");
				return;
			}
			SendMetric(table, payload);
		}

		private void Restore()
		{
			string saved = persistor.Load(QUEUE_NAME);
			if (string.IsNullOrEmpty(saved))
			{
				return;
			}
			bool parsed;
			var entries = JSON.JsonDecode(saved, out parsed) as ArrayList;
			if (!parsed || entries == null)
			{
				logger.Error("Copernicus: the saved queue could not be read; it is dropped.");
				return;
			}
			foreach (object entry in entries)
			{
				var metric = entry as Hashtable;
				if (metric != null && metric["Table"] is string)
				{
					queue.Add(new Metric { Table = (string)metric["Table"], Payload = metric["Payload"] as Hashtable ?? new Hashtable() });
				}
			}
		}
	}
}
