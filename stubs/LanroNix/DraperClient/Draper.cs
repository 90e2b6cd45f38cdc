// Stands in for the maker's ad client components: LanroNix.Draper, the scene object that starts the
// client and publishes its DraperBase, and LanroNix.DraperClient.DraperNativeCanvasAdProvider, which
// shows native ads and hands their actions to HandleAction.
using System.Collections;
using UnityEngine;

namespace LanroNix
{
	public class Draper : MonoBehaviour
	{
		public string UrlScheme;
		public string Server;
		public string Product;
		public string Platform;
		public string Language;

		// Set once a Draper object has started, cleared when it is destroyed.
		public static DraperClient.DraperBase Base { get; private set; }

		private void Start()
		{
			Base = new DraperClient.DraperBase();
		}

		private void OnDestroy()
		{
			Base = null;
		}
	}
}

namespace LanroNix.DraperClient
{
	public class DraperNativeCanvasAdProvider : MonoBehaviour
	{
		public delegate void HandleActionDelegate(Hashtable payload, bool actionNeedsHandling);

		public const string ACTION_PAYLOAD_KEY = "action";

		public HandleActionDelegate HandleAction;

		public DraperNativeCanvasAdProvider()
		{
			HandleAction = OpenActionUrl;
		}

		// The default handling of an ad's action: open the address it carries.
		private void OpenActionUrl(Hashtable payload, bool actionNeedsHandling)
		{
			var url = payload[ACTION_PAYLOAD_KEY] as string;
			if (actionNeedsHandling && !string.IsNullOrEmpty(url))
			{
				Application.OpenURL(url);
			}
		}
	}
}
