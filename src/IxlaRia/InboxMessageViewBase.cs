/*
 * Base for inbox message views; it remembers the record it shows so the controller can find and
 * remove its view when that record is deleted.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRia
{
    public abstract class InboxMessageViewBase : strange.extensions.mediation.impl.View
    {
        protected InboxRecord Record;

        protected InboxMessageViewBase () {}

        public virtual void SetData(InboxRecord record)
        {
            Record = record;
        }

        /// <summary>
        /// This compares with ==, so whether two records match depends on how InboxRecord defines
        /// equality.
        /// </summary>
        public virtual bool IsRecord(InboxRecord record)
        {
            return Record == record;
        }
    }
}
