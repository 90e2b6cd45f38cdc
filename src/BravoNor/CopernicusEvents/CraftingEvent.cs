/*
 * Holds one crafting analytics event: its source, its type and optional card and spark changes.
 */
using System;

namespace BravoNor.CopernicusEvents
{
    public class CraftingEvent
    {
        /// <summary>
        /// Unlike the nullable fields, Source is never unset and defaults to the enum's zero value.
        /// </summary>
        public CraftingSource Source;
        public string Type;
        public int? CardDelta;
        public int? SparkDelta;
        public int? SparkBalanceAfterEvent;
    }
}
