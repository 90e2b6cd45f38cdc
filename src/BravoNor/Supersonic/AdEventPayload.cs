/*
 * Carries an ad event's name together with the placement it concerns.
 */
namespace BravoNor.Supersonic
{
    public class AdEventPayload
    {
        public string EventName;
        public SupersonicPlacement Placement;
    }
}
