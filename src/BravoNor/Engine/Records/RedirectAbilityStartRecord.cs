/*
 * Record of type RedirectAbilityStart that stores one value, OriginalSourceId. It is read with
 * GetInt rather than as an entity id.
 */
namespace BravoNor.Engine.Records
{
    public class RedirectAbilityStartRecord : Record
    {
        public RedirectAbilityStartRecord()
        {
            RecordType = RecordType.RedirectAbilityStart;
        }

        public int OriginalSourceId
        {
            get { return GetInt(RecordKey.OriginalSourceId); }
            set { SetValue(RecordKey.OriginalSourceId, value); }
        }
    }
}
