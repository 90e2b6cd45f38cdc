/*
 * Records sun deducted from a player: the amount under RecordKey.SunCostAmount, the player's
 * entity id, and whether the payment was for a face-down card. The face-down flag is stored under
 * RecordKey.IsFaceDown, the key PlayCardToLanesRecord uses for its own face-down flag.
 */
namespace BravoNor.Engine.Records {
    public class SunCostDeductedRecord : Record {
        public SunCostDeductedRecord() {
            RecordType = RecordType.SunCostDeducted;
        }

        #region Fields

        public int SunAmountDeducted {
            get { return GetInt(RecordKey.SunCostAmount); }
            set { SetValue(RecordKey.SunCostAmount, value); }
        }

        public bool IsForFacedownCard {
            get { return GetBool(RecordKey.IsFaceDown); }
            set { SetValue(RecordKey.IsFaceDown, value); }
        }

        public int PlayerId {
            get { return GetEntityId(RecordKey.PlayerId); }
            set { SetValue(RecordKey.PlayerId, value); }
        }

        #endregion
    }

}
