/*
 * Serializes a player's selection data to a string and returns it in a new dictionary under the
 * single key "sd". The dictionary is rebuilt on every call.
 */
using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Dtos;
using strange.extensions.injector.api;

namespace BravoNor.Multiplayer.Networking
{
	public class SelectionDataDictionaryBuilder
	{
		[Inject]
		public PlayerSelectionDataSerializer SelectionDataSerializer { private get; set; }

		public Dictionary<string, string> Build(PlayerSelectionData psd)
		{
			var psdString = SelectionDataSerializer.SerializeToString(psd);
			return new Dictionary<string, string> { { "sd", psdString } };
		}
	}
}
