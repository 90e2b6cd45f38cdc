// Stands in for the two items that BestHTTP's fork of BouncyCastle adds to it and Portable.BouncyCastle
// lacks: the ICertificateVerifyer interface for checking a server's certificate chain, and the
// Org.BouncyCastle.Asn1.X509.Extension namespace (imported by the game, nothing taken from it).
using System;
using Org.BouncyCastle.Asn1.X509;

namespace Org.BouncyCastle.Crypto.Tls
{
	public interface ICertificateVerifyer
	{
		// certs holds the server's chain, its own certificate first.
		bool IsValid(Uri serverUri, X509CertificateStructure[] certs);
	}
}

namespace Org.BouncyCastle.Asn1.X509.Extension
{
	internal static class NamespaceMarker
	{
	}
}
