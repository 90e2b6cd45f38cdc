/*
 * Shared loading path for file-backed data services. GetData checks a per-id cache, builds the
 * path from the subclass's relative path plus the id, loads raw content with the injected loader,
 * and converts it with the subclass's Deserialize. A null result raises MissingJsonException.
 */
namespace BravoNor.Game {

	using System.Collections.Generic;

	using BravoNor.Engine;

	using BravoNor.Utilities;
	using BravoNor.Core.Services;

	public abstract class FileReaderDataServiceBase<T, TFileContent, TContentProvider> : IFileReaderDataService<T> where T : class where TFileContent : class where TContentProvider : IDataResourcerLoader<TFileContent> {

		[Inject]
		public TContentProvider Loader { private get; set; }

		protected readonly Dictionary<string, T> TForId = new Dictionary<string, T>();

		public T GetData( string id ) {
			if (TForId.ContainsKey(id)) {
				return TForId[id];
			}

			// For example, a relative path "DataAssets/Decks/" and id "starter" give
			// "DataAssets/Decks/starter".
			string realId = $"{GetRelativePath()}{id}";

			T tuple = Deserialize(id, realId);
			// Only successful results reach the cache. A throw leaves the id uncached, so the load
			// is retried on the next call.
			TForId[id] = tuple;
			return tuple;
		}

		protected abstract string GetRelativePath();

		protected abstract T Deserialize(TFileContent content);

		protected virtual T Deserialize(string id, string realId) {
			TFileContent content = GetContent(realId);

			T deserialized = Deserialize(content);

			if (deserialized != null) {
				return deserialized;
			}

			throw new MissingJsonException(id);
		}

		private TFileContent GetContent( string realId ) {
			return Loader.Load(realId);
		}
	}
}
