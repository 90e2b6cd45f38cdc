/*
 * Holds a time span as separate day, hour, minute, second and millisecond fields that Unity can
 * serialize, converting implicitly to and from System.TimeSpan. The fields are set by the
 * constructor or the setters; converting to TimeSpan rebuilds a value from the five parts when the
 * cached copy is flagged stale. Each setter clears that flag so a later conversion uses the new
 * parts.
 */
using System;
using UnityEngine;

namespace BravoNor.Utilities
{
    [Serializable]
    public struct EditorTimeSpan
    {
        /// <summary>
        /// Cache of the last built TimeSpan and its validity flag; both are excluded from
        /// serialization, so a deserialized value starts with the flag false and rebuilds on
        /// conversion.
        /// </summary>
        [NonSerialized]
        bool CreatedTimeSpan;
        [NonSerialized]
        TimeSpan TimeSpan;

        /// <summary>
        /// The former field names let data saved under the old names load into these fields.
        /// </summary>
        [SerializeField]
        [UnityEngine.Serialization.FormerlySerializedAs("DaysInternal")]
        private int Days;
        [SerializeField]
        [UnityEngine.Serialization.FormerlySerializedAs("HoursInternal")]
        private int Hours;
        [SerializeField]
        [UnityEngine.Serialization.FormerlySerializedAs("MinutesInternal")]
        private int Minutes;
        [SerializeField]
        [UnityEngine.Serialization.FormerlySerializedAs("SecondsInternal")]
        private int Seconds;
        [SerializeField]
        [UnityEngine.Serialization.FormerlySerializedAs("MillisecondsInternal")]
        private int Milliseconds;

        /// <summary>
        /// Splits the span into its parts; ticks below a millisecond survive only in the cached
        /// TimeSpan. Example: 1 day 2.5 hours stores Days 1, Hours 2, Minutes 30.
        /// </summary>
        public EditorTimeSpan(TimeSpan span)
        {
            Days = span.Days;
            Hours = span.Hours;
            Minutes = span.Minutes;
            Seconds = span.Seconds;
            Milliseconds = span.Milliseconds;
            CreatedTimeSpan = true;
            TimeSpan = span;
        }

        public int DaysProperty
        {
            get { return Days; }
            set
            {
                CreatedTimeSpan = false;
                Days = value;
            }
        }

        public int HoursProperty
        {
            get { return Hours; }
            set
            {
                CreatedTimeSpan = false;
                Hours = value;
            }
        }
        public int MinutesProperty
        {
            get { return Minutes; }
            set
            {
                CreatedTimeSpan = false;
                Minutes = value;
            }
        }
        public int SecondsProperty
        {
            get { return Seconds; }
            set
            {
                CreatedTimeSpan = false;
                Seconds = value;
            }
        }

        public int MillisecondsProperty
        {
            get { return Milliseconds; }
            set
            {
                CreatedTimeSpan = false;
                Milliseconds = value;
            }
        }

        public static implicit operator TimeSpan(EditorTimeSpan e)
        {
            if(!e.CreatedTimeSpan)
            {
                // The parts are not range-checked, so Hours 25 yields one day and one hour.
                e.TimeSpan = new TimeSpan(e.DaysProperty, e.HoursProperty, e.MinutesProperty, e.SecondsProperty, e.MillisecondsProperty);
                e.CreatedTimeSpan = true;
            }
            return e.TimeSpan;
        }

        public static implicit operator EditorTimeSpan(TimeSpan span)
        {
            return new EditorTimeSpan(span);
        }
    }
}
