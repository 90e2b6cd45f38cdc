namespace BravoNor.Engine.Records
{
    public class TriggeredAbilityStartRecord : Record
    {
        public TriggeredAbilityStartRecord()
        {
            RecordType = RecordType.TriggeredAbilityStart;
        }
    }
}
