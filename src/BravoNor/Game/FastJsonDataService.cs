/*
 * Turns loaded text into T with FastJsonDeserializer. Null or empty text returns null, which the
 * base class reports as missing.
 */
namespace BravoNor.Game {

	using FastJsonSerializer;

	public abstract class FastJsonDataService<T> : FileReaderDataServiceBase<T, string, StringReaderLoader> where T : class, IFastJsonDeserializable, new() {

		protected override T Deserialize( string jsonString ) {
			return string.IsNullOrEmpty(jsonString) ? null : FastJsonDeserializer.Deserialize<T>(jsonString);
		}
	}
}
