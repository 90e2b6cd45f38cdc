/*
 * Passes a charge record to the player view for the record's player id. The view receives the new
 * block meter value and the charge amount.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class ChargeBlockMeterRecordProcessor
    {
        [Inject]
        public EntityViewMapper EntityViewMapper { private get; set; }
		
        public virtual void ProcessRecord(ChargeBlockMeterRecord record)
        {
            int playerId = record.PlayerId;
            PlayerView playerView = EntityViewMapper.GetViewObject<PlayerView>(playerId);
            playerView.SetNextMeterValue(record.BlockMeterValue, record.ChargeAmount);
        }
    }
}
