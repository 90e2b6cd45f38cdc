/*
 * Checks server certificate chains against a pinned cache. The cache maps a SHA-1 of each
 * certificate's subject CN to a SHA-1 of its hex-encoded SubjectPublicKeyInfo. Init requests the
 * cache on the main thread and stores it under a lock. IsValid polls until the cache is present or
 * 2 seconds pass. A chain passes when some certificate matches a record and every certificate
 * below it is verified as signed by the next one. Timeouts and refusals are logged by routing the
 * log call to the main thread.
 */
using System;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.X509.Extension;
using Org.BouncyCastle.Crypto.Tls;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using strange.extensions.injector.api;
using UnityEngine;

namespace BravoNor.NetworkRequest {

	public class PinnedSpkiVerifier : ICertificateVerifyer
	{
		/// <summary>
		/// One object serves as both the lock and the container, so the cache field can be replaced
		/// while the lock object stays the same.
		/// </summary>
		private class SpkiHashCacheHolderForLock
		{
			public SpkiHashCache SpkiHashCache;
		};
		
		[Inject]
		public IActionRouter MainThreadActionRouter { private get; set;}

		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

		[Inject]
		public SpkiHashCacheHolder SpkiHashCacheHolder { private get; set; }

		//When the asynchronous cache load takes longer than this, we stop waiting
		//so that in the rare event the callback never comes we can just fail
		private const int CACHE_LOAD_TIMEOUT_MS = 2000;

		private readonly SpkiHashCacheHolderForLock LockWithHashes = new SpkiHashCacheHolderForLock();

		[PostConstruct]
		public void Init()
		{
			MainThreadActionRouter.RouteActionToMainThread(() => {
				SpkiHashCacheHolder.GetSpkiHashCache(hashes => {
					lock(LockWithHashes)
					{
						LockWithHashes.SpkiHashCache = hashes;
					}
				});
			});
		}

		public bool IsValid(Uri serverUri, X509CertificateStructure[] certs)
		{
			// wait until the maximum timeout for the cache to load before logging an error
			Stopwatch elapsedTime = Stopwatch.StartNew();
			// Polls every 20 ms. Once 2000 ms have passed it logs the timeout and continues with a
			// null cache, which makes every certificate fail the check below.
			while(LockWithHashes.SpkiHashCache == null)
			{
				Thread.Sleep(20);

				lock(LockWithHashes)
				{
					if (elapsedTime.ElapsedMilliseconds < CACHE_LOAD_TIMEOUT_MS)
					{
						continue;
					}

					MainThreadActionRouter.RouteActionToMainThread(() => LogErrorOnMainThread(String.Format("Timed out loading SPKI Hash cache for: {0}", serverUri)));

					break;
				}
			}
			elapsedTime.Stop();

			for (int i=0; i<certs.Length; i++)
			{
				X509CertificateStructure cert = certs[i];

				string certCnHash = Sha1Hash(GetCertCn(cert));

				// Certificates are tried from index 0 upward. The first one whose CN hash is
				// pinned, whose SPKI hash equals the stored value, and whose lower chain verifies
				// accepts the connection.
				if (LockWithHashes.SpkiHashCache != null && LockWithHashes.SpkiHashCache.SpkiHashCacheRecords.ContainsKey(certCnHash))
				{
					// get the current certs SPKI hash
					string actualCertSpkiHash = Sha1Hash(GetCertSpkiAsHex(cert));

					// get the stored cert SPKI hash
					if (actualCertSpkiHash == LockWithHashes.SpkiHashCache.SpkiHashCacheRecords[certCnHash]
						&& IsChainSignedUpTo(certs, i))
					{
						// we have a match for one certificate in the chain the server sent
						return true;
					}
				}
			}

			MainThreadActionRouter.RouteActionToMainThread(() => LogErrorOnMainThread(String.Format("Refused connection to server at URL '{0}'. Failed the pinned certificate check.", serverUri)));

			return false;
		}

		/// <summary>
		/// Verifies that certs[0] is signed by certs[1], certs[1] by certs[2], and so on up to the
		/// pinned index. For pinnedIndex 2 it checks the pairs (0,1) and (1,2); for 0 it checks
		/// nothing, so a pinned leaf passes on its own. Any parsing or verification exception
		/// counts as failure.
		/// </summary>
		private static bool IsChainSignedUpTo(X509CertificateStructure[] certs, int pinnedIndex)
		{
			for (int i = 0; i < pinnedIndex; i++)
			{
				try
				{
					Org.BouncyCastle.X509.X509Certificate issuer = new Org.BouncyCastle.X509.X509Certificate(certs[i + 1]);
					new Org.BouncyCastle.X509.X509Certificate(certs[i]).Verify(issuer.GetPublicKey());
				}
				catch (Exception)
				{
					return false;
				}
			}

			return true;
		}

		private static string GetCertSpkiAsHex(X509CertificateStructure cert)
		{
			// Lowercase hex with the dashes removed, so bytes 0x30 0x82 become "3082".
			string certHex = BitConverter.ToString(cert.SubjectPublicKeyInfo.GetEncoded()).Replace("-", string.Empty).ToLower();

			return certHex;
		}

		private static string GetCertCn(X509CertificateStructure cert)
		{
			// Only the first CN value in the subject is used.
			string certCn = cert.Subject.GetValueList(X509Name.CN)[0].ToString();

			return certCn;
		}
		
		private static string Sha1Hash(string input)
		{
			using (SHA1Managed sha1 = new SHA1Managed())
			{
				return BitConverter.ToString(sha1.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", string.Empty).ToLower();
			}
		}

		private void LogErrorOnMainThread(string message)
		{
			ChannelLogger.LogError(LogChannels.NETWORK, message);
		}
	}
}
