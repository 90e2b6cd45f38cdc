/*
 * Implements the file-system abstraction over System.IO, each member forwarding to File,
 * Directory, FileInfo, Path or a stream class. Move and DeleteFile check whether the path is a
 * directory first and otherwise treat it as a file. The class keeps no state, and CreateDirectory
 * and CreateFileWriter are virtual so subclasses can replace them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ExcludeFromCoverage = System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute;

namespace BravoNor.Utilities
{
    [ExcludeFromCoverage]
    public class FileSystemImpl : FileSystem
    {
        /// <summary>
        /// Returns a new instance on every call; none is cached.
        /// </summary>
        public static FileSystem GetInstance()
        {
            return new FileSystemImpl();
        }

        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        public string LoadFile(string path)
        {
            return File.ReadAllText(path);
        }

        public byte[] LoadFileBinary(string path)
        {
            return File.ReadAllBytes(path);
        }

        /// <summary>
        /// Sets or clears the read-only attribute; GenericJsonPersister clears it before
        /// overwriting or deleting a file.
        /// </summary>
        public void SetIsReadOnly(string path, bool isReadOnly)
        {
            var fileInfo = new FileInfo(path);
            fileInfo.IsReadOnly = isReadOnly;
        }

        public void WriteAllTextToFile(string path, string contents)
        {
            File.WriteAllText(path, contents);
        }

        public void WriteAllBytesToFile(string path, byte[] data)
        {
            File.WriteAllBytes(path, data);
        }

        public void CopyFile(string fromPath, string toPath, bool overwrite)
        {
            File.Copy(fromPath, toPath, overwrite);
        }

        /// <summary>
        /// Moves a directory, as DirectoryCopierImpl's Move of its finished copy asks, or a file.
        /// </summary>
        public void Move(string fromPath, string toPath)
        {
            if (Directory.Exists(fromPath))
            {
                Directory.Move(fromPath, toPath);
                return;
            }
            File.Move(fromPath, toPath);
        }

        public bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        public virtual void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        public string[] GetFiles(string path, string searchPattern, System.IO.SearchOption searchOptions)
        {
            return System.IO.Directory.GetFiles(path, searchPattern, searchOptions);
        }

        public string GetDirectoryForFile(string path)
        {
            return Path.GetDirectoryName(path);
        }

        public string[] GetDirectories(string path)
        {
            return System.IO.Directory.GetDirectories(path);
        }

        /// <summary>
        /// A directory path is deleted together with everything inside it.
        /// </summary>
        public void DeleteFile(string path)
        {
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
                return;
            }
            File.Delete(path);
        }

        /// <summary>
        /// Lists only the top-level files, eagerly as an array rather than lazily.
        /// </summary>
        public IEnumerable<string> EnumerateFiles(string path)
        {
            return Directory.GetFiles(path);
        }

        /// <summary>
        /// The returned reader owns an open file handle; callers must dispose it.
        /// </summary>
        public TextReader CreateFileReader(string path)
        {
            return new StreamReader(path);
        }

        /// <summary>
        /// The writer holds the file open until disposed, and StreamWriter replaces an existing
        /// file's contents.
        /// </summary>
        public virtual TextWriter CreateFileWriter(string path)
        {
            return new StreamWriter(path);
        }

        public DateTime GetLastAccessTime(string path)
        {
            var fileInfo = new FileInfo(path);
            return fileInfo.LastAccessTime;
        }
    }
}
