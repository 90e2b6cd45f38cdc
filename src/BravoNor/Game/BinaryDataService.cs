/*
 * Binary data service: it turns loaded bytes into T with FastBinaryDeserializer and writes T back
 * under the same relative path.
 */
namespace BravoNor.Game {

	using System.IO;
	using FastJsonSerializer;

	public abstract class BinaryDataService<T> : FileReaderDataServiceBase<T, byte[], BinaryLoader> where T : class, IBinarySerializable {

		public virtual void SaveData( string id, T data ) {
			string filePath = $"{GetRelativePath()}{id}";
			// FileMode.Create replaces any existing file at relative path plus id.
			FastBinarySerializer.Serialize(filePath, data, FileMode.Create, FileAccess.Write);
		}

		protected override T Deserialize( byte[] fileBytes ) {
			return FastBinaryDeserializer.Deserialize<T>(fileBytes);
		}
	}
}
