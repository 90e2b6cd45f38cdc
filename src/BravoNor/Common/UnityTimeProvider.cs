/*
 * Exposes Unity clocks and formats a log timestamp from local wall-clock time and real time since
 * startup.
 */
using System;
using UnityEngine;

namespace BravoNor.Common
{
	public class UnityTimeProvider : TimeProvider
	{
		public UnityTimeProvider ()
		{
		}

	    public virtual float GetUnscaledTime()
	    {
	        return Time.unscaledTime;
	    }
        
	    public virtual float GetRealTimeSinceStartup()
        {
            return Time.realtimeSinceStartup;   
        }

        public string GetCurrentTimeStampString()
        {
            string currentTimeString = DateTime.Now.ToString("HH:mm:ss");
            float realTimeSinceStartup = GetRealTimeSinceStartup();
            // The real time keeps up to five decimals without trailing zeros: 12.5 gives
            // "14:03:07, @12.5" and 3.1234567 gives "@3.12346".
            return string.Format ("{0}, @{1:0.#####}", currentTimeString, realTimeSinceStartup);
        }
    }
}
