/*
 * Loads, writes and deletes one JSON file of type T under the persistent data path, through the
 * injected file system and serializer. A missing file or content that fails to deserialize yields
 * a default instance instead of an exception.
 */
using System;
using BravoNor.Engine.Data;
using BravoNor.Application;

namespace BravoNor.Utilities
{
    public class GenericJsonPersister<T> : Persister<T>
        where T : new()
    {
        public readonly string PathRelativeToPersistentDataPath;

        [Inject]
        public FilePaths FilePaths { private get; set; }

        [Inject]
        public FileSystem FileSystem { private get; set; }

        [Inject]
        public JsonClassDeserializationWrapper JsonSerializer { private get; set; }

        public GenericJsonPersister(string pathRelativeToPersistentDataPath)
        {
            PathRelativeToPersistentDataPath = pathRelativeToPersistentDataPath;
        }

        private string FullFileName()
        {
            // Plain concatenation with no separator added, so the relative path must carry its own
            // leading separator: "/data" + "/prefs.json" gives "/data/prefs.json".
            return FilePaths.PersistentDataPath + PathRelativeToPersistentDataPath;
        }

        public virtual T LoadOrCreate()
        {
            var fileName = FullFileName();
            if (FileSystem.FileExists(fileName))
            {
                var contents = FileSystem.LoadFile(fileName);
                try
                {
                    return (T) JsonSerializer.Deserialize(typeof (T), contents);
                }
                catch (Exception)
                {
                    // For a value type default(T) is returned; for a reference type default is
                    // null, so a new T() is made instead.
                    return default(T) != null ? default(T) : new T();
                }
            }
            else
            {
                return default(T) != null ? default(T) : new T();
            }
        }

        public virtual void Write(T item)
        {
            var serialized = JsonSerializer.Serialize(typeof (T), item);
            var fileName = FullFileName();
            var directory = FileSystem.GetDirectoryForFile(fileName);
            // The parent folder is created first so a first write succeeds; a read-only flag on an
            // existing file is cleared so it can be overwritten.
            FileSystem.CreateDirectory(directory);
            if (FileSystem.FileExists(fileName))
            {
                FileSystem.SetIsReadOnly(fileName, isReadOnly: false);
            }
            FileSystem.WriteAllTextToFile(fileName, serialized);
        }

        public virtual void Delete()
        {
            if (!FileExists())
            {
                return;
            }
            var fileName = FullFileName();
            FileSystem.SetIsReadOnly(fileName, isReadOnly: false);
            FileSystem.DeleteFile(fileName);
        }

        public virtual bool FileExists()
        {
            var fileName = FullFileName();
            var directory = FileSystem.GetDirectoryForFile(fileName);
            return FileSystem.DirectoryExists(directory) && FileSystem.FileExists(fileName);
        }
    }
}
