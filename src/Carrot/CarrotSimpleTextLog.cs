using UnityEngine;

namespace Carrot
{
    /// <summary>
    /// An example implementation of a log source.  This log simply
    /// contains a string that can be written to.  
    /// </summary>
    [System.Serializable]
    public class CarrotSimpleTextLog : CarrotLogSourceBase
    {
        /// <summary>
        /// The channelless string that represents the entire log
        /// since this can't have separate channels this is the only
        /// thing used.  
        /// </summary>
        public string Text;

        /// <summary>
        /// This constructor requires you to assign the name of the log
        /// as must all log classes.  This name is how the log can be looked
        /// up and is the main glue keeping the log system together.  Names cannot
        /// collide or mayhem ensues.
        /// </summary>
        /// <param name="Name"></param>
        public CarrotSimpleTextLog( string Name )
        {
            // Names are the lookup key in CarrotMultiLogSystem, so this must match the name later
            // passed to FindLog.
            this.Name = Name;
        }

        /// <summary>
        /// This simply string is the log.  Since the channels are ignored
        /// when in string this is used to return the entire thing.
        /// </summary>
        /// <param name="richText"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public override string GetAsMultiLineString( bool richText, string filter )
        {
            // Both richText and filter are ignored; the raw text comes back as stored, or null if
            // nothing was ever written.
            return Text;
        }

        /// <summary>
        /// To clear the log, we'll just reset the string.
        /// </summary>
        public override void Clear()
        {
            // Cleared to an empty string rather than null, so after a clear the view shows empty
            // text.
            Text = string.Empty;
        }

        /// <summary>
        /// This class does not support channels so it returns false.
        /// </summary>
        /// <returns></returns>
        public override bool HasChannels()
        {
            return false;
        }
    }
}
