/*
 * Serializable pair of a dismiss type and a wait time, used by event configs.
 */
namespace BravoNor.Core.Data
{
    [System.Serializable]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class GameEventDismissConfig
    {
        public GameEventDismissType Type;
        public float TimeToWait;
    }
}
