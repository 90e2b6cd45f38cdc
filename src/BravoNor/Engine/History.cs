/*
 * Keeps an ordered, pooled list of Records. New records are acquired without injection from the
 * injected InstanceManager and appended. RemoveAllRecords hands them back to that manager.
 * Returning the History itself does the same, then adopts the manager doing the return.
 */
using System.Collections.Generic;
using strange.extensions.injector.api;

namespace BravoNor.Engine
{
    public class History : Poolable
    {
        [Inject] public InstanceManager Instances { get; set; }
        
        private readonly List<Record> Records = new List<Record>();
        
        /// <summary>
        /// Acquires a T without injection and appends it; the caller fills in its data.
        /// </summary>
        public virtual T AddRecord<T>() where T : Record
        {
            var record = Instances.Acquire<T>(false);
            
            AddRecord(record);
            
            return record;
        }

		public virtual Record AddRecord(System.Type recordType)
		{
            var record = (Record) Instances.Acquire(recordType, false);
            
            AddRecord(record);

            return record;
		}

        public virtual void AddRecord(Record record)
        {
            Records.Add(record);
        }


        /// <summary>
        /// Returns the live list rather than a copy, so callers see later additions and clears.
        /// </summary>
        public virtual IList<Record> GetRecords()
        {
            return Records;
        }

        /// <summary>
        /// Records go back to the pool through Instances, since returning them needs it.
        /// </summary>
        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            // Records go back through the old Instances before it is replaced; swapping these two
            // steps would send them to instanceManager instead.
            RemoveAllRecords();
            Instances = instanceManager;
        }

        public void RemoveAllRecords()
        {
            foreach (Record r in Records)
            {
                Instances.Return(r);
            }
            Records.Clear();
        }
        
		/// <summary>
		/// Drops the references without returning the records, so whoever else holds them keeps
		/// ownership.
		/// </summary>
		public void RemoveAllRecordsWithoutReturningToPool()
		{
			Records.Clear();
		}
    }
}
