// Stands in for BestHTTP's HTTPRequest: one HTTP request sent for real through System.Net.Http
// (a file:// address is read from the disk), to the address HTTPManager.HostAddresses gives its host, if any.
// Send() runs it on a worker thread; HTTPManager runs the callback in the synchronization context of
// the thread that called Send (the engine's frame loop), or from OnUpdate, called by the host, where
// there is none.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Org.BouncyCastle.Crypto.Tls;

namespace BestHTTP
{
	public class HTTPRequest : IDisposable
	{
		private readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
		private CancellationTokenSource abort = new CancellationTokenSource();

		public HTTPRequest(Uri uri) : this(uri, HTTPMethods.Get)
		{
		}

		public HTTPRequest(Uri uri, HTTPMethods methodType)
		{
			Uri = uri;
			MethodType = methodType;
			State = HTTPRequestStates.Initial;
			ConnectTimeout = TimeSpan.FromSeconds(20);
			Timeout = TimeSpan.FromSeconds(60);
			StreamFragmentSize = 4 * 1024;
		}

		public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) : this(uri)
		{
			Callback = callback;
		}

		public Uri Uri { get; private set; }

		public HTTPMethods MethodType { get; private set; }

		public OnRequestFinishedDelegate Callback { get; set; }

		public HTTPRequestStates State { get; internal set; }

		public Exception Exception { get; internal set; }

		public HTTPResponse Response { get; internal set; }

		internal SynchronizationContext CallbackContext { get; private set; }

		// Nothing is cached here, so the flag changes nothing.
		public bool DisableCache { get; set; }

		// Requests are never resent here, so the flag changes nothing.
		public bool DisableRetry { get; set; }

		public TimeSpan ConnectTimeout { get; set; }

		public TimeSpan Timeout { get; set; }

		// When set, it alone decides whether the server's certificate chain is accepted.
		public ICertificateVerifyer CustomCertificateVerifyer { get; set; }

		// BestHTTP's own TLS stack; here TLS is always the runtime's, so the flag changes nothing.
		public bool UseAlternateSSL { get; set; }

		public byte[] RawData { get; set; }

		public bool UseStreaming { get; set; }

		public int StreamFragmentSize { get; set; }

		public void AddHeader(string name, string value)
		{
			headers.Add(new KeyValuePair<string, string>(name, value));
		}

		public HTTPRequest Send()
		{
			if (State != HTTPRequestStates.Initial)
			{
				throw new InvalidOperationException("A request is sent only once.");
			}
			State = HTTPRequestStates.Processing;
			CallbackContext = SynchronizationContext.Current;
			HTTPManager.Started(this);
			Task.Run(Run);
			return this;
		}

		// Ends a request still running; its callback then reports Aborted with no response.
		public void Abort()
		{
			CancellationTokenSource source = abort;
			if (source != null && !IsDone)
			{
				try
				{
					source.Cancel();
				}
				catch (ObjectDisposedException)
				{
				}
			}
		}

		public void Dispose()
		{
			CancellationTokenSource source = Interlocked.Exchange(ref abort, null);
			if (source != null && IsDone)
			{
				source.Dispose();
			}
		}

		private bool IsDone
		{
			get { return State != HTTPRequestStates.Initial && State != HTTPRequestStates.Processing; }
		}

		private async Task Run()
		{
			CancellationToken aborted = abort == null ? new CancellationToken(true) : abort.Token;
			using (var timeout = new CancellationTokenSource(Timeout))
			using (var both = CancellationTokenSource.CreateLinkedTokenSource(aborted, timeout.Token))
			{
				HTTPRequestStates end;
				try
				{
					await Exchange(both.Token).ConfigureAwait(false);
					end = HTTPRequestStates.Finished;
				}
				catch (Exception ex) when (aborted.IsCancellationRequested)
				{
					Exception = ex;
					end = HTTPRequestStates.Aborted;
					Response = null;
				}
				catch (Exception ex) when (timeout.IsCancellationRequested)
				{
					Exception = ex;
					end = HTTPRequestStates.TimedOut;
				}
				catch (Exception ex) when (Find<HTTPManager.ConnectTimeoutException>(ex) != null)
				{
					Exception = ex;
					end = HTTPRequestStates.ConnectionTimedOut;
				}
				catch (Exception ex)
				{
					Exception = ex;
					end = HTTPRequestStates.Error;
				}
				HTTPManager.Finished(this, end);
			}
		}

		private async Task Exchange(CancellationToken cancel)
		{
			if (Uri.IsFile)
			{
				ReadFile();
				return;
			}
			HttpClient client = HTTPManager.ClientFor(CustomCertificateVerifyer, ConnectTimeout);
			using (var message = new HttpRequestMessage(MethodType == HTTPMethods.Post ? HttpMethod.Post : HttpMethod.Get, HTTPManager.AddressFor(Uri)))
			{
				if (RawData != null)
				{
					message.Content = new ByteArrayContent(RawData);
				}
				foreach (KeyValuePair<string, string> header in headers)
				{
					if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value))
					{
						if (message.Content == null)
						{
							message.Content = new ByteArrayContent(new byte[0]);
						}
						message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
					}
				}
				using (HttpResponseMessage answer = await client.SendAsync(message, HttpCompletionOption.ResponseHeadersRead, cancel).ConfigureAwait(false))
				{
					var responseHeaders = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
					foreach (var header in answer.Headers)
					{
						responseHeaders[header.Key] = new List<string>(header.Value);
					}
					foreach (var header in answer.Content.Headers)
					{
						responseHeaders[header.Key] = new List<string>(header.Value);
					}
					var response = new HTTPResponse((int)answer.StatusCode, answer.ReasonPhrase, responseHeaders);
					Response = response;
					using (Stream body = await answer.Content.ReadAsStreamAsync(cancel).ConfigureAwait(false))
					{
						if (UseStreaming)
						{
							await Stream(body, response, cancel).ConfigureAwait(false);
						}
						else
						{
							var all = new MemoryStream();
							await body.CopyToAsync(all, cancel).ConfigureAwait(false);
							response.Data = all.ToArray();
						}
					}
				}
			}
		}

		// A file:// address is read from the disk, as the library's file connection does: 200 with
		// the file's bytes, or 404 when there is no such file.
		private void ReadFile()
		{
			var responseHeaders = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
			string path = Uri.LocalPath;
			if (!File.Exists(path))
			{
				Response = new HTTPResponse(404, "Not Found", responseHeaders);
				return;
			}
			byte[] data = File.ReadAllBytes(path);
			var response = new HTTPResponse(200, "OK", responseHeaders);
			Response = response;
			if (UseStreaming)
			{
				if (response.AddStreamedFragment(data))
				{
					HTTPManager.Progressed(this);
				}
			}
			else
			{
				response.Data = data;
			}
		}

		// Reads the body in fragments of StreamFragmentSize bytes and has the callback run once for
		// each batch of fragments that arrived before it ran.
		private async Task Stream(Stream body, HTTPResponse response, CancellationToken cancel)
		{
			int size = Math.Max(1, StreamFragmentSize);
			var buffer = new byte[size];
			int filled = 0;
			while (true)
			{
				int read = await body.ReadAsync(buffer, filled, size - filled, cancel).ConfigureAwait(false);
				if (read > 0)
				{
					filled += read;
					if (filled < size)
					{
						continue;
					}
				}
				if (filled > 0)
				{
					var fragment = new byte[filled];
					Array.Copy(buffer, fragment, filled);
					filled = 0;
					if (response.AddStreamedFragment(fragment) && read > 0)
					{
						HTTPManager.Progressed(this);
					}
				}
				if (read == 0)
				{
					return;
				}
			}
		}

		private static T Find<T>(Exception ex) where T : Exception
		{
			for (; ex != null; ex = ex.InnerException)
			{
				if (ex is T found)
				{
					return found;
				}
			}
			return null;
		}
	}
}
