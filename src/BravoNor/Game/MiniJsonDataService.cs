/*
 * Parses text with MiniJSON and casts the result to T; null or empty text, or a result of another
 * type, becomes null.
 */
namespace BravoNor.Game {

	using MiniJSON;

	public abstract class MiniJsonDataService<T> : FileReaderDataServiceBase<T, string, StringLoader> where T : class {

		protected override T Deserialize( string jsonString ) {
			return string.IsNullOrEmpty(jsonString) ? null : Json.Deserialize(jsonString) as T;
		}
	}
}
