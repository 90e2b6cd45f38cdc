using System.Collections.Generic;
using UnityEngine;

namespace Carrot
{
    /// <summary>   
    /// The singleton class representing the log system for cheats.
    /// Although not required, this can be used to contain numerous log systems that can be accessed at runtime.
    /// </summary>
    [AddComponentMenu( "Carrot/Cheats/Carrot Multi Log System" )]
    public class CarrotMultiLogSystem : SingletonMonoBehaviour<CarrotMultiLogSystem>
    {
        /// <summary>
        /// Event delegate for the changing state of the log.
        /// </summary>
        public delegate void LogSetChangedHandler();
        public event LogSetChangedHandler LogSetChanged;

        /// <summary>
        /// The list of logs being managed.
        /// </summary>
        public List<CarrotLogSourceBase> Logs = new List<CarrotLogSourceBase>();

        /// <summary>
        /// Adds a new log to the system that can be used.
        /// This will raise the LogSetChanged event which can be used to alert any
        /// views that also exist.
        /// </summary>
        /// <param name="log"></param>
        public void AddLog( CarrotLogSourceBase log )
        {
            // Logs is a plain list, so the same log or two logs with one name can be added;
            // FindLog and every name-based call then only ever reach the first match.
            Logs.Add( log );

            // The event is raised after the list changes, so handlers that read Logs see the new
            // set.
            if (LogSetChanged != null)
            {
                LogSetChanged();
            }
        }

        /// <summary>
        /// Removes the log from the system.
        /// This will raise the LogSetChanged event which can be used to modify
        /// any views which also exist.
        /// </summary>
        /// <param name="log"></param>
        public void RemoveLog( CarrotLogSourceBase log )
        {
            // Removal is by reference, not by name, so a different object with the same name
            // counts as absent here.
            if(Logs.Contains( log ) == true)
            {
                Logs.Remove( log );
                
                if ( LogSetChanged != null )
                {
                    LogSetChanged();
                }
            }
            else
            {
                // log.Name is read here, so a null log that is not in the list throws instead of
                // warning.
                Debug.LogWarning( "CarrotMultiLogSystem: Attempted to remove log " + log.Name + " when not in system." );
            }
        }

        /// <summary>
        /// Queries the system for the given log in the database.
        /// If not found then it returns null.  
        /// Note:  The name of the log you create must always be
        /// the same as name passed into this function.
        /// </summary>
        /// <param name="logName"></param>
        /// <returns></returns>
        public CarrotLogSourceBase FindLog( string logName )
        {
            // Linear search in insertion order; the first log whose name matches wins, and a null
            // name only matches a log whose name is null.
            foreach ( CarrotLogSourceBase log in  Logs )
            {
                if(log.Name == logName)
                {
                    return log;
                }
            }

            return null;
        }

        /// <summary>
        /// Polls the logs to see which one is in focus, returns the name 
        /// of the log that claims the focus.
        /// </summary>
        /// <returns></returns>
        public string GetLogInFocus( )
        {
            // Focus is not exclusive here, so if several logs claim it the earliest added one is
            // reported.
            foreach (CarrotLogSourceBase log in Logs)
            {
                if( log.IsInFocus() )
                {
                    return log.Name;
                }
            }

            // An empty string, not null, means no log has focus; callers treat it as "no
            // preference".
            return string.Empty;
        }

        /// <summary>
        /// Simply returns a collection of all the log names.
        /// </summary>
        /// <returns></returns>
        public List<string> GetLogNames()
        {
            // Names come back in insertion order and may repeat; the log view sorts its own copy.
            List<string> names = new List<string>();

            foreach( CarrotLogSourceBase log in Logs )
            {
                names.Add( log.Name );
            }

            return names;
        }

        /// <summary>
        /// Retrieves the log text from the specified log.  
        /// You can optionally specify a few parameters to help mutate the text.
        /// Note: Rich text formatting is based on the UI.Text in Unity.
        /// </summary>
        /// <param name="sourceName"></param>
        /// <param name="richText"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public string GetLogText( string sourceName, bool richText, string filter )
        {
            CarrotLogSourceBase log = FindLog( sourceName );
            if (log == null)
            {
                // An unknown source gives empty text rather than null, so views can display the
                // result directly.
                return string.Empty;
            }

            return log.GetAsMultiLineString( richText, filter );
        }

        /// <summary>
        /// Decorating the log as inFocus allows you to do things like selective logging or
        /// pausing logging based on view selection.
        /// </summary>
        /// <param name="logName"></param>
        /// <param name="inFocus"></param>
        public void SetLogInFocus( string logName, bool inFocus )
        {
            // Unknown names are silently ignored here and in the copy, email and clear calls
            // below.
            CarrotLogSourceBase log = FindLog( logName );
            if (log != null)
            {
                log.SetInFocus( inFocus );
            }
        }

        /// <summary>
        /// Copies the target log to the system copy/paste buffer.
        /// </summary>
        /// <param name="logName"></param>
        public void CopyLogToClipboard( string logName )
        {
            CarrotLogSourceBase log = FindLog( logName );
            if (log != null)
            {
                log.CopyToClipboard();
            }
        }

        /// <summary>
        /// Copies the target log to the system email buffer.
        /// </summary>
        /// <param name="logName"></param>
        public void CopyLogToEmail( string logName )
        {
            CarrotLogSourceBase log = FindLog( logName );
            if (log != null)
            {
                log.CopyToEmail();
            }
        }

        /// <summary>
        /// Clears the system log of all it's text.
        /// </summary>
        /// <param name="logName"></param>
        public void ClearLog( string logName )
        {
            CarrotLogSourceBase log = FindLog( logName );
            if (log != null)
            {
                log.Clear();
            }
        }
    }
}
