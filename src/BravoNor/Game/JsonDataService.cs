/*
 * Deserializes JSON text into T through the injected wrapper. Also defines the exception the base
 * class throws when no data results.
 */
namespace BravoNor.Game {

	using BravoNor.Engine.Data;

	public abstract class JsonDataService<T> : FileReaderDataServiceBase<T, string, StringLoader> where T: class {
		
		[Inject]
		public JsonClassDeserializationWrapper Serializer { private get; set; }
		
		protected override T Deserialize( string jsonString ) {
			// The 'as T' cast turns a result of another type into null, which the base class then
			// reports as missing.
			return string.IsNullOrEmpty(jsonString) ? null : Serializer.Deserialize(typeof(T), jsonString) as T;
		}
	}

	public class MissingJsonException : System.Exception {
		public MissingJsonException(string id) : base($"No JSON asset by id: {id}") {}
	}
}
