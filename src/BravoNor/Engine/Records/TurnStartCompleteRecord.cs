/*
 * Plain record of type TurnStartComplete with no data of its own.
 */
namespace BravoNor.Engine.Records
{
    public class TurnStartCompleteRecord : Record
    {
        public TurnStartCompleteRecord()
        {
            RecordType = RecordType.TurnStartComplete;
        }
    }
}
