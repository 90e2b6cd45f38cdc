/*
 * Carries a single GameErrorCode, which ToString prints after the text "ErrorCode: ".
 */
namespace BravoNor.Core.Utilities
{
    public struct GameError
    {
        public GameErrorCode ErrorCode;

        public GameError(GameErrorCode errorCode)
        {
            ErrorCode = errorCode;
        }

        public override string ToString()
        {
            return string.Format("ErrorCode: {0}", ErrorCode);
        }
    }
}
