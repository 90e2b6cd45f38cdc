/*
 * Wraps file and directory access. It covers existence checks, text and binary reads and writes,
 * the read-only flag, copy and move, directory creation, deletion, and listing of files and
 * directories. It also creates readers and writers and gives the last access time.
 */
using System.Collections.Generic;
using System.IO;

namespace BravoNor.Utilities
{
    public interface FileSystem
    {
        bool FileExists( string path );
        string LoadFile( string path );
        byte[] LoadFileBinary( string path );
        void SetIsReadOnly( string path, bool isReadOnly );
        void WriteAllTextToFile( string path, string contents );
        void WriteAllBytesToFile( string path, byte[] data );
        void CopyFile( string fromPath, string toPath, bool overwrite );
        void Move( string fromPath, string toPath );

        bool DirectoryExists( string path );
        void CreateDirectory( string path );

        // Deletes pointed to path no matter whether it is a directory or a file.
        void DeleteFile( string path );
        IEnumerable<string> EnumerateFiles( string path );
        string[] GetDirectories( string path );
        /// <summary>
        /// Takes a System.IO.SearchOption, which picks top-directory-only or recursive matching of
        /// the pattern.
        /// </summary>
        string[] GetFiles( string path, string searchPattern, SearchOption searchOptions );
        string GetDirectoryForFile( string path );
        /// <summary>
        /// TextReader and TextWriter are IDisposable, so the caller owns the returned object and
        /// disposes of it.
        /// </summary>
        TextReader CreateFileReader( string path );
        TextWriter CreateFileWriter( string path );
        System.DateTime GetLastAccessTime( string path );
    }
}
