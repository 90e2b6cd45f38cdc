/*
 * Wraps each HTTP client from the injected real factory so that every Get or Post records, under
 * "Http.Get:" or "Http.Post:" followed by the URL, the time from issuing the request to its
 * response delegate firing. The response status, headers and body reach the caller's delegate as
 * they came.
 */
using System.Collections.Generic;
using BravoNor.AutomationServer;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.NetworkRequest
{
	/// <summary>
	/// Hands out the real factory's clients wrapped so that each request's time from send to
	/// response is recorded under its method and URL.
	/// </summary>
	public class TimedHttpFactory : HttpFactory
	{
		/// <summary>
		/// The named binding supplies the factory whose clients are wrapped; all three Create
		/// methods delegate to it and add timing on top.
		/// </summary>
		[Inject("RealHttpFactory")]
		public HttpFactory RealHttpFactory { private get; set; }

		[Inject]
		public AutomationTimeRecorder TimeRecorder { private get; set; }

		public IHttp Create()
		{
			return new TimedHttp(RealHttpFactory.Create(), TimeRecorder);
		}

		public IHttp CreateWithoutUsingUnity()
		{
			return new TimedHttp(RealHttpFactory.CreateWithoutUsingUnity(), TimeRecorder);
		}

		public IHttp CreateUsingOnlyUnity()
		{
			return new TimedHttp(RealHttpFactory.CreateUsingOnlyUnity(), TimeRecorder);
		}

		private class TimedHttp : IHttp
		{
			private readonly IHttp Http;
			private readonly AutomationTimeRecorder TimeRecorder;

			public TimedHttp(IHttp http, AutomationTimeRecorder timeRecorder)
			{
				Http = http;
				TimeRecorder = timeRecorder;
			}

			public Cancelable Get(string url, HttpResponseDelegate responseDelegate)
			{
				// The header-less overloads forward null headers to the four-argument ones, so
				// each request gets exactly one timing wrapper.
				return Get(url, responseDelegate, null);
			}

			public Cancelable Get(string url, HttpResponseDelegate responseDelegate, Dictionary<string, string> headers)
			{
				return Http.Get(url, Timed("Http.Get:" + url, responseDelegate), headers);
			}

			public Cancelable Post(string url, string body, HttpResponseDelegate responseDelegate)
			{
				return Post(url, body, responseDelegate, null);
			}

			public Cancelable Post(string url, string body, HttpResponseDelegate responseDelegate, Dictionary<string, string> headers)
			{
				return Http.Post(url, body, Timed("Http.Post:" + url, responseDelegate), headers);
			}

			private HttpResponseDelegate Timed(string name, HttpResponseDelegate responseDelegate)
			{
				// The start time is read here, while the argument for the inner Get or Post is
				// being built, so the recorded span covers the whole round trip.
				float startTime = TimeRecorder.GetCurrentTime();
				return (status, responseHeaders, body) =>
				{
					// The time is recorded before the caller's delegate runs, so the handler's own
					// work is left out of the measurement.
					TimeRecorder.RecordTime(name, startTime);
					responseDelegate(status, responseHeaders, body);
				};
			}
		}
	}
}
