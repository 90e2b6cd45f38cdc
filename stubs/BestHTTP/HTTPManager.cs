// Stands in for BestHTTP's HTTPManager: keeps the HTTP clients the requests share, and runs each
// request's callbacks in the synchronization context the request was sent from (the game's main
// thread); those of a request sent with no context wait for OnUpdate. HostAddresses points a host
// name at another address, as a hosts file would.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using BestHTTP.Statistics;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto.Tls;

namespace BestHTTP
{
	public static class HTTPManager
	{
		private struct Delivery
		{
			public HTTPRequest Request;
			public bool Final;
			public HTTPRequestStates State;
		}

		private sealed class Client
		{
			public HttpClient Http;
			public int Active;
		}

		internal sealed class ConnectTimeoutException : TimeoutException
		{
			public ConnectTimeoutException(string message) : base(message)
			{
			}
		}

		private static readonly object clientLock = new object();
		private static readonly Dictionary<Tuple<ICertificateVerifyer, TimeSpan>, Client> clients = new Dictionary<Tuple<ICertificateVerifyer, TimeSpan>, Client>();
		private static readonly Dictionary<HTTPRequest, Client> running = new Dictionary<HTTPRequest, Client>();
		private static readonly ConcurrentQueue<Delivery> deliveries = new ConcurrentQueue<Delivery>();
		private static int posted;

		// Where the requests to a host go instead, by host name: a request to a host named here is
		// sent to the scheme, host and port of the address given, its path and query as they are.
		public static readonly ConcurrentDictionary<string, Uri> HostAddresses = new ConcurrentDictionary<string, Uri>(StringComparer.OrdinalIgnoreCase);

		internal static Uri AddressFor(Uri uri)
		{
			Uri address;
			if (!HostAddresses.TryGetValue(uri.Host, out address))
			{
				return uri;
			}
			return new UriBuilder(uri) { Scheme = address.Scheme, Host = address.Host, Port = address.Port }.Uri;
		}

		// Runs the callbacks of the requests sent with no context that ended or streamed since the last call.
		public static void OnUpdate()
		{
			Delivery delivery;
			while (deliveries.TryDequeue(out delivery))
			{
				Run(delivery);
			}
		}

		private static void Run(Delivery delivery)
		{
			HTTPRequest request = delivery.Request;
			if (delivery.Final)
			{
				request.State = delivery.State;
				if (request.Response != null && request.UseStreaming)
				{
					request.Response.IsStreamingFinished = true;
				}
			}
			if (request.Callback != null)
			{
				request.Callback(request, request.Response);
			}
		}

		public static GeneralStatistics GetGeneralStatistics(StatisticsQueryFlags queryFlags)
		{
			var statistics = new GeneralStatistics();
			if ((queryFlags & StatisticsQueryFlags.Connections) != 0)
			{
				lock (clientLock)
				{
					statistics.Connections = clients.Count;
					foreach (Client client in clients.Values)
					{
						if (client.Active > 0)
						{
							statistics.ActiveConnections++;
						}
						else
						{
							statistics.FreeConnections++;
						}
					}
				}
				statistics.RequestsInQueue = deliveries.Count + posted;
			}
			return statistics;
		}

		internal static HttpClient ClientFor(ICertificateVerifyer verifier, TimeSpan connectTimeout)
		{
			lock (clientLock)
			{
				var key = Tuple.Create(verifier, connectTimeout);
				Client client;
				if (!clients.TryGetValue(key, out client))
				{
					client = new Client { Http = new HttpClient(CreateHandler(verifier, connectTimeout)) { Timeout = System.Threading.Timeout.InfiniteTimeSpan } };
					clients[key] = client;
				}
				return client.Http;
			}
		}

		internal static void Started(HTTPRequest request)
		{
			lock (clientLock)
			{
				var key = Tuple.Create(request.CustomCertificateVerifyer, request.ConnectTimeout);
				ClientFor(key.Item1, key.Item2);
				Client client = clients[key];
				client.Active++;
				running[request] = client;
			}
		}

		internal static void Progressed(HTTPRequest request)
		{
			Deliver(new Delivery { Request = request });
		}

		internal static void Finished(HTTPRequest request, HTTPRequestStates state)
		{
			lock (clientLock)
			{
				Client client;
				if (running.TryGetValue(request, out client))
				{
					client.Active--;
					running.Remove(request);
				}
			}
			Deliver(new Delivery { Request = request, Final = true, State = state });
		}

		private static void Deliver(Delivery delivery)
		{
			SynchronizationContext context = delivery.Request.CallbackContext;
			if (context == null)
			{
				deliveries.Enqueue(delivery);
				return;
			}
			// Only this request's callback runs there: another context's requests keep to their own.
			Interlocked.Increment(ref posted);
			context.Post(_ =>
			{
				Interlocked.Decrement(ref posted);
				Run(delivery);
			}, null);
		}

		private static SocketsHttpHandler CreateHandler(ICertificateVerifyer verifier, TimeSpan connectTimeout)
		{
			var handler = new SocketsHttpHandler
			{
				AllowAutoRedirect = true,
				UseCookies = false,
				// BestHTTP uses no proxy unless one is set on it, and none is set here.
				UseProxy = false,
				ConnectCallback = async (context, cancel) => await Connect(context.DnsEndPoint, connectTimeout, cancel).ConfigureAwait(false)
			};
			if (verifier != null)
			{
				handler.SslOptions.RemoteCertificateValidationCallback = (sender, certificate, chain, errors) => Verify(verifier, sender as SslStream, certificate, chain);
			}
			return handler;
		}

		private static async ValueTask<System.IO.Stream> Connect(System.Net.DnsEndPoint endPoint, TimeSpan connectTimeout, CancellationToken cancel)
		{
			var socket = new Socket(SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
			using (var timeout = new CancellationTokenSource(connectTimeout))
			using (var both = CancellationTokenSource.CreateLinkedTokenSource(cancel, timeout.Token))
			{
				try
				{
					await socket.ConnectAsync(endPoint, both.Token).ConfigureAwait(false);
				}
				catch (OperationCanceledException) when (timeout.IsCancellationRequested && !cancel.IsCancellationRequested)
				{
					socket.Dispose();
					throw new ConnectTimeoutException(string.Format("Connecting to {0}:{1} took longer than {2}.", endPoint.Host, endPoint.Port, connectTimeout));
				}
				catch
				{
					socket.Dispose();
					throw;
				}
			}
			return new NetworkStream(socket, true);
		}

		// Hands the server's chain, leaf first, to the verifier, which alone decides.
		private static bool Verify(ICertificateVerifyer verifier, SslStream stream, X509Certificate certificate, X509Chain chain)
		{
			var structures = new List<X509CertificateStructure>();
			if (chain != null && chain.ChainElements.Count > 0)
			{
				foreach (X509ChainElement element in chain.ChainElements)
				{
					structures.Add(X509CertificateStructure.GetInstance(Asn1Object.FromByteArray(element.Certificate.RawData)));
				}
			}
			else if (certificate != null)
			{
				structures.Add(X509CertificateStructure.GetInstance(Asn1Object.FromByteArray(certificate.GetRawCertData())));
			}
			string host = stream == null ? null : stream.TargetHostName;
			return verifier.IsValid(new Uri("https://" + (string.IsNullOrEmpty(host) ? "localhost" : host)), structures.ToArray());
		}
	}
}
