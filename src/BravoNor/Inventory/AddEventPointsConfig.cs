/*
 * Holds the event id and the number of points one add request carries.
 */
using BravoNor.ScheduledEvents;
using BravoNor.Engine;
using BravoNor.CopernicusEvents;

namespace BravoNor.Inventory
{
    public class AddEventPointsConfig
    {
        public int EventId;
        public int PointsToAdd;
    }
}
