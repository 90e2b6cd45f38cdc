/*
 * Records a one-time effect being played: card id, hand id and a list of target ids. Card and hand
 * ids start at -1 in the constructor and return to -1 when the record goes back to the pool. The
 * owned target list, stored under RecordKey.ZoneIds, is cleared rather than replaced.
 */
using System.Collections.Generic;

namespace BravoNor.Engine.Records
{
    public class PlayOneTimeEffectRecord : Record
    {
        private readonly List<int> TargetIdList = new List<int>();

        public PlayOneTimeEffectRecord()
        {
            RecordType = RecordType.PlayOneTimeEffect;
            CardId = -1;
            HandId = -1;
            SetValue(RecordKey.ZoneIds, TargetIdList);
        }

        #region Fields

        public int CardId
        {
            // Read with GetInt, while PlayCardToLanesRecord reads the same key with GetEntityId.
            get { return GetInt(RecordKey.CardId); }
            set { SetValue(RecordKey.CardId, value); }
        }

        public int HandId
        {
            get { return GetInt(RecordKey.HandId); }
            set { SetValue(RecordKey.HandId, value); }
        }

        public List<int> TargetIds
        {
            get { return GetList<int>(RecordKey.ZoneIds); }
        }

        #endregion

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            CardId = -1;
            HandId = -1;
            TargetIdList.Clear();
        }
    }
}
