/*
 * Loads a TextAsset through the resource loader and returns its text, or null when no asset is
 * found.
 */
namespace BravoNor.Game {

	using UnityEngine;
	using System;

	using BravoNor.Utilities;

	public class ResourceStringLoader : IDataResourcerLoader<string>, StringLoader {
		[Inject]
		public ResourceLoader ResourceLoader { private get; set; }

		public string Load( string id ) {
			var textFile = ResourceLoader.LoadResource<TextAsset>(id);
			return textFile != null ? textFile.text : null;
		}

		/// <summary>
		/// The callback gets a success flag and the text; when the asset is null it gets false and
		/// null.
		/// </summary>
		public void LoadAsync( string id, Action<bool, string> onCompletion ) {
			ResourceLoader.LoadResourceAsync<TextAsset>(id, textAsset => {
				bool result = textAsset != null;
				onCompletion(result, result ? textAsset.text : null);
			});
		}
	}
}
