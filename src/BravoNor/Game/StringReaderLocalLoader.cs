/*
 * Reads a file's text from the file system by id, with no existence check here.
 */
namespace BravoNor.Game {

	using BravoNor.Utilities;

	public class StringReaderLocalLoader : IDataResourcerLoader<string>, StringReaderLoader {
		[Inject]
		public FileSystem FileSystem { private get; set; }

		public string Load( string id ){
			return FileSystem.LoadFile(id);
		}
	}
}
