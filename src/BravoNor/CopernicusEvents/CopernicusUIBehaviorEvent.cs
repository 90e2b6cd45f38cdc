/*
 * Plain data for one UI behavior telemetry event; every instance field may stay null.
 */
namespace BravoNor.CopernicusEvents
{
    public class CopernicusUIBehaviorEvent
    {
        public const int UIBEHAVIOR_VERSION = 1;

        public UIBehaviorEntrySource? EntrySource;

        public UIBehaviorType? Type;

        public int? TimeEngaged;

        public string Subtype;

        public string Subtype2;
    }
}
