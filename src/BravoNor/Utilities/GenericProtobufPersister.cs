/*
 * Saves and loads one object of type T as a binary file under the persistent data path, using
 * injected path, file-system, serialization and logging services. The full path is built the first
 * time it is needed, so FilePaths must be set, by injection or through GetInstance, before any
 * load, write, delete or existence check. LoadOrCreate does not throw for a missing or unreadable
 * file; it logs and returns a fresh T instead. Write and Delete clear the read-only flag before
 * touching an existing file.
 */
using System;
using BravoNor.Application;
using BravoNor.Engine.Dtos;
using BravoNor.Utilities;
using strange.extensions.injector.api;

namespace BravoNor.Utilities
{

	public class GenericProtobufPersister<T> : Persister<T> where T : new()
	{
		[Inject]
		public FilePaths FilePaths { private get; set; }

		[Inject]
		public FileSystem FileSystem { private get; set; }

		[Inject]
		public ISerializationPlatform SerializationPlatform { private get; set; }

        [Inject]
        public BravoNor.Engine.ChannelLogger ChannelLogger { private get; set; }

		private readonly string PathRelativeToPersistentDataPath;

		/// <summary>
		/// Stays null until FullPath is first read; after that the path is fixed, even if FilePaths
		/// is later replaced.
		/// </summary>
		private string LazyLoadedFullPath;


		protected GenericProtobufPersister(string pathRelativeToPersistentDataPath)
		{
			PathRelativeToPersistentDataPath = pathRelativeToPersistentDataPath;
		}

		private string FullPath
		{
			get
			{
				if (LazyLoadedFullPath == null)
				{
					LazyLoadedFullPath = GenerateDefaultFullPath(PathRelativeToPersistentDataPath);
				}
				return LazyLoadedFullPath;
			}
		}

		private string GenerateDefaultFullPath(string pathRelativeToPersistentDataPath)
		{
			// Plain concatenation with no separator added, so either the persistent path must end
			// with one or the relative path must start with one.
			return string.Format("{0}{1}", FilePaths.PersistentDataPath, pathRelativeToPersistentDataPath);	
		}


		public static GenericProtobufPersister<T> GetInstance(string pathRelativeToPersistentDataPath,
			FilePaths filePaths, FileSystem fileSystem, ISerializationPlatform serializationPlatform,
            BravoNor.Engine.ChannelLogger channelLogger
		)
		{
			
			// Fills the injected properties by hand, for callers that build the persister without
			// the injector.
			return new GenericProtobufPersister<T>(pathRelativeToPersistentDataPath)
			{
				FilePaths = filePaths,
				FileSystem = fileSystem,
				SerializationPlatform = serializationPlatform,
                ChannelLogger = channelLogger
			};
		}
			

		public virtual T LoadOrCreate()
		{
			T resultDto;
			if (FileSystem.FileExists(FullPath))
			{
				var dataFromDisk = FileSystem.LoadFileBinary(FullPath);

				try
				{
					// For a value type default(T) is non-null and is used as it is; for a
					// reference type a new T() is created for Deserialize to fill in place.
					resultDto = default(T) != null ? default(T) : new T();
					SerializationPlatform.Deserialize(dataFromDisk, resultDto);
				}
				catch (Exception e)
				{
					ChannelLogger.LogError("PERSISTENCE", string.Format("Exception during loadOrCreate of: {0}\n{1}", FullPath, e));
					// A corrupt or unreadable file is treated the same as a missing one: the error
					// is logged and a fresh T is returned.
					resultDto = default(T) != null ? default(T) : new T();
				}
			}
			else
			{
				resultDto = default(T) != null ? default(T) : new T();
			}

			return resultDto;
		}

		public virtual void Write(T item)
		{
			var bytes = SerializationPlatform.Serialize(item);
			var directory = FileSystem.GetDirectoryForFile(FullPath);
			// Creates the parent directory first, so the first save into a folder that does not
			// exist yet still succeeds.
			FileSystem.CreateDirectory(directory);
			if (FileSystem.FileExists(FullPath))
			{
				// Only an existing file is unlocked; a read-only file would otherwise block the
				// overwrite.
				FileSystem.SetIsReadOnly(FullPath, false);
			}

			FileSystem.WriteAllBytesToFile(FullPath, bytes);
			
	
		}

		public virtual void Delete()
		{
			// An absent directory or file makes Delete a no-op.
			if (!FileExists())
			{
				return;
			}
			FileSystem.SetIsReadOnly(FullPath, false);
			FileSystem.DeleteFile(FullPath);
		}

		public virtual bool FileExists()
		{
			var directory = FileSystem.GetDirectoryForFile(FullPath);
			// The directory is checked before the file.
			return FileSystem.DirectoryExists(directory) && FileSystem.FileExists(FullPath);
		}
	}
}
