/*
 * Holds the current social feature and derives the reconciliation source string from it through
 * GetDescription.
 */
namespace IxlaRia
{
    public class IxlaRiaTelemetryModel
    {
        public TelemetrySocialFeature CurrentSocialFeature;
        public string IdentityReconciliationSource =>
            CurrentSocialFeature.GetDescription();
    }
}
