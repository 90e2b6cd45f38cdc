/*
 * Records a min-health block, with blocker ids kept under RecordKey.BlockerIds. The record owns
 * one list for its whole lifetime and stores it under that key at construction. On return to the
 * pool it clears the list, runs the base reset, then stores the same list again.
 */
using System.Collections.Generic;

namespace BravoNor.Engine.Records
{
    public class MinHealthBlockRecord : EffectRecord
    {
        public MinHealthBlockRecord()
        {
            RecordType = RecordType.MinHealthBlock;
            SetValue(RecordKey.BlockerIds, BlockerIdList);
        }

        #region Fields

        private readonly List<int> BlockerIdList = new List<int>();

        public List<int> BlockerIds
        {
            get { return GetList<int>(RecordKey.BlockerIds); }
        }

        #endregion

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            BlockerIdList.Clear();
            base.HandleReturnToPool(instanceManager);
            SetValue(RecordKey.BlockerIds, BlockerIdList);
        }
    }
}
