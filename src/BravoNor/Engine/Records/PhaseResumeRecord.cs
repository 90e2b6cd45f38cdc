/*
 * Plain record of type PhaseResume with no data of its own.
 */
namespace BravoNor.Engine.Records
{
    public class PhaseResumeRecord : Record
    {
        public PhaseResumeRecord()
        {
            RecordType = RecordType.PhaseResume;
        }
    }
}
