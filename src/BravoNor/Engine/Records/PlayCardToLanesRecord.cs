/*
 * Records a card being played into lanes: card id, hand id, position in lane, a face-down flag and
 * a list of lane ids. Each property reads and writes the record's keyed values. The lane list is
 * one owned list, stored under RecordKey.ZoneIds at construction.
 */
using System.Collections.Generic;

namespace BravoNor.Engine.Records
{
    public class PlayCardToLanesRecord : Record
    {
        private readonly List<int> ZoneIdList = new List<int>();

        public PlayCardToLanesRecord()
        {
            RecordType = RecordType.PlayCardToLanes;
            SetValue(RecordKey.ZoneIds, ZoneIdList);
        }

        #region Fields

        public int CardId
        {
            get { return GetEntityId(RecordKey.CardId); }
            set { SetValue(RecordKey.CardId, value); }
        }

        public int HandId
        {
            get { return GetEntityId(RecordKey.HandId); }
            set { SetValue(RecordKey.HandId, value); }
        }

        public int OrderInLane
        {
            get { return GetInt(RecordKey.OrderInLane); }
            set { SetValue(RecordKey.OrderInLane, value); }
        }

        public bool IsFaceDown
        {
            get { return GetValue(RecordKey.IsFaceDown, false); }
            set { SetValue(RecordKey.IsFaceDown, value); }
        }

        /// <summary>
        /// Exposed as LaneIds but stored under ZoneIds, the same key PlayOneTimeEffectRecord uses
        /// for its targets.
        /// </summary>
        public List<int> LaneIds
        {
            get { return GetList<int>(RecordKey.ZoneIds); }
        }

        #endregion

        /// <summary>
        /// Resets each value in place and clears the owned list rather than replacing it, so the
        /// list stored in the constructor is reused.
        /// </summary>
        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            CardId = -1;
            HandId = -1;
            ZoneIdList.Clear();
            OrderInLane = 0;
            IsFaceDown = false;
        }
    }
}
