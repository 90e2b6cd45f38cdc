using BravoNor.Engine.Data;
using BravoNor.Utilities;

namespace BravoNor.NetworkRequest
{
	/// <summary>
	/// The pinned-certificate hashes kept on the device, shared by every identity.
	/// </summary>
	public class SpkiHashCachePersister : GenericProtobufPersister<SpkiHashCache>
	{
		public SpkiHashCachePersister() : base("/SpkiHashCache")
		{
		}
	}
}
