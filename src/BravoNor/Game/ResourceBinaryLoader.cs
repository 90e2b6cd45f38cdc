/*
 * Reads a file's bytes through the file system, returning null when the file does not exist so the
 * base class treats it as missing.
 */
namespace BravoNor.Game {

	using BravoNor.Utilities;

	public class ResourceBinaryLoader : IDataResourcerLoader<byte[]>, BinaryLoader {

		[Inject]
		public FileSystem FileSystem { private get; set; }

		public byte[] Load(string id) {
			return !FileSystem.FileExists(id) ? null : FileSystem.LoadFileBinary(id);
		}
	}
}
