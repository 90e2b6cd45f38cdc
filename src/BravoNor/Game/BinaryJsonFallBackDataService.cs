/*
 * Loads T from a binary file and falls back to JSON when binary loading throws. It then writes the
 * JSON result out as the binary file, so later loads can read the binary form.
 */
namespace BravoNor.Game {

	using System;
	using System.IO;
	using BravoNor.Utilities;
	using BravoNor.Engine;

	using FastJsonSerializer;

	public abstract class BinaryJsonFallBackDataService<T> : BinaryDataService<T> where T : class, IBinarySerializable, IFastJsonDeserializable, new() {

		[Inject]
		public StringReaderLoader StringLoader { private get; set; }

		[Inject]
		public FileSystem FileSystem { private get; set; }

		[Inject]
		public ChannelLogger Logger { private get; set; }

		protected override T Deserialize( string id, string realId ) {

			string fileNameWithExtension = $"{realId}.bin";

			try {
				// Uses realId.bin when it exists, otherwise realId itself. base.Deserialize throws
				// MissingJsonException when nothing deserializes, which sends control to the JSON
				// fallback.
				return base.Deserialize(string.Empty, FileSystem.FileExists(fileNameWithExtension) ? fileNameWithExtension : realId);
			} catch ( Exception e ) {
				return ConverFromJson(realId, fileNameWithExtension, e);
			}
		}

		private T ConverFromJson( string realId, string binPath, Exception e ) {

			// Fall back to the JSON file
			Logger.LogVerbose("RESOURCE_LOADING", $"Failing back to JSON file for: {binPath}\n{e}");

			string jsonString = StringLoader.Load(realId);
			T toReturn = string.IsNullOrEmpty(jsonString) ? null : FastJsonDeserializer.Deserialize<T>(jsonString);

			// Save file
			if (FileSystem.FileExists(binPath)) {
				FileSystem.DeleteFile(binPath);
			}
			FastBinarySerializer.Serialize(binPath, toReturn, FileMode.OpenOrCreate, FileAccess.Write);
			return toReturn;
		}
	}
}
