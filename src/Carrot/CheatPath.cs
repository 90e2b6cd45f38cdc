using System;

namespace Carrot
{
    public class CheatPath
    {
        /// <summary>
        /// Group names that contain '~' would be split into extra levels by Query and path helpers.
        /// </summary>
        public static readonly char PathSeparator = '~';

        /// <summary>
        /// Fetches the root of the supplied path, so if you provided 'one~two~3'
        /// the result would be 'one'.  
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string GetCategory( string path )
        {
            int index = path.IndexOf( PathSeparator );

            // Index 0 (a leading '~') is treated like no separator, so "~a" comes back whole.
            if(index > 0)
            {
                return path.Substring( 0, index );
            }

            return path;
        }

        /// <summary>
        /// Removes the last group from the path so, for instance:
        /// 'One~Two~Three'
        /// Would return 'One~Two'
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string RemoveLastGroup(string path)
        {
            int index = path.LastIndexOf(PathSeparator);

            // For "One" or "~One" the result is empty, which is the root path.
            if (index > 0)
            {
                return path.Substring(0, index);
            }

            return string.Empty;
        }
    }
}
