/*
 * Creates a GATSClient, giving it the throttle file name and also that name joined onto the
 * persistent data path from FilePaths. The method is virtual so a subclass can supply a different
 * client.
 */
using System.IO;
using LanroNix.Utilities;
using BravoNor.Application;
using BravoNor.Multiplayer.Networking;
using strange.extensions.injector.api;

namespace BravoNor.Common
{
	public class GatsFactory
	{
		public GatsFactory()
		{
		}

		[Inject]
		public FilePaths FilePaths { private get; set; }

		public virtual GATSClient CreateGats(string inGameThrottleFile, IHttp http, ILog logger, string gatsUrl = "") {
			// The combined path is the throttle file's location inside the persistent data folder,
			// passed to the client as its last argument.
			string persistentDirectory = Path.Combine(FilePaths.PersistentDataPath, inGameThrottleFile);
			return new GATSClient(inGameThrottleFile, http, logger, gatsUrl, persistentDirectory);
		}
	}
}
