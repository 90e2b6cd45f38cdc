/*
 * Plain record of type StartGame with no data of its own.
 */
namespace BravoNor.Engine.Records
{
    public class StartGameRecord : Record
    {
        public StartGameRecord()
        {
            RecordType = RecordType.StartGame;
        }
    }
}
